using System;
using System.IO;
using System.Windows.Forms;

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

		/// <summary>
		/// Mono's grid raises no RowHeaderMouseClick, so each click is hit-tested for a row header.
		/// </summary>
		private void dataGridView1_MouseClick (object sender, MouseEventArgs e) {
			DataGridView.HitTestInfo hit = dataGridView1.HitTest( e.X, e.Y );
			if ( hit.Type == DataGridViewHitTestType.RowHeader )
				dataGridView1_RowHeaderMouseClick( sender, new DataGridViewCellMouseEventArgs( -1, hit.RowIndex, e.X, e.Y, e ) );
		}

		private static void WriteArray (StreamWriter writer, string name, ushort[] data) {
			writer.WriteLine( "const unsigned short {0}[{1}] = {{", name, data.Length );
			foreach ( ushort word in data )
				writer.WriteLine( "\t0x{0:X4},", word );
			writer.WriteLine( "};" );
		}
	}
}
