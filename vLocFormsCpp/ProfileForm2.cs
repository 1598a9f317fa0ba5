using System;

namespace vLocFormsCpp
{
	public partial class ProfileForm2
		{
		public override void PackData()
			{
			throw new NotImplementedException();
			}

		public override void UnpackData()
			{
			throw new NotImplementedException();
			}
		}
	}
