using System.Windows.Forms;
using BaseLib;

namespace vLocFormsCpp
{
	public partial class ProfileForm : CfgTabBase
		{
		/// <summary>
		/// Members take implicit values from 0 in declaration order; reordering renumbers them.
		/// </summary>
		enum ProfileItem
			{
			Speaker, Backlight, Units,
			ContinuousInfo, PowerSound, RadioSound, ActiveSound,
			LocateMode, PowerDown, Bluetooth, DmFrequencies, 
			Language, DepthMode, FrequencyMenu, MarkerLocate,
			MarkerType, DmCurrentLive
			}
        }

	}
