using System;

namespace vLocFormsCpp
{
	public partial class StartupForm
		{
		public override void PackData()
			{
			throw new NotImplementedException();
			}

		public override void UnpackData()
			{
			throw new NotImplementedException();
			}

		protected void RenderText()
			{
			}
		}
	}
