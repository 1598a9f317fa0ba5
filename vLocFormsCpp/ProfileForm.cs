using System;
using System.IO;

namespace vLocFormsCpp {
	public partial class ProfileForm {
		private void GenerateCode (StreamWriter writer) {
			throw new NotImplementedException( );
		}
	}
}
