using System;
using System.IO;

namespace vLocFormsCpp {
	public partial class ProfileForm {
		/// <summary>
		/// Writes menuData and presetData as C arrays, holding the words as packed into dataArray.
		/// </summary>
		private void GenerateCode (StreamWriter writer) {
			PackData( );
			CopyDataIn( );
			WriteArray( writer, "menuData", menuData );
			WriteArray( writer, "presetData", presetData );
		}

		private static void WriteArray (StreamWriter writer, string name, ushort[] data) {
			writer.WriteLine( "const unsigned short {0}[{1}] = {{", name, data.Length );
			foreach ( ushort word in data )
				writer.WriteLine( "\t0x{0:X4},", word );
			writer.WriteLine( "};" );
		}
	}
}
