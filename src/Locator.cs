/*
 * Keeps the type of the connected locator and raises Changed whenever it moves to a different
 * value. Connect turns a USB product id into a type, Disconnect resets it, and Value and op_Assign
 * set it directly; each checks for a real change first, so setting the same type twice fires
 * nothing. Name, IsConfigurable, SupportsWebUpdate and SupportsDatalog all derive their answer
 * from the stored type alone.
 */
using System;


namespace vLocFormsCpp
{
    public class Locator
    {
        public event EventHandler Changed;

        private LocatorType value = LocatorType.None;

        protected void raise_Changed(object sender, EventArgs e)
        {
            // Copying the delegate to a local before the null check means a handler that
            // unsubscribes on another thread cannot leave a null to be invoked.
            EventHandler evnt = Changed;
            if (evnt != null)
            {
                evnt(sender, e);
            }
        }

        public LocatorType Value
        {
            get
            {
                return value;
            }
            set
            {
                if (this.value != value)
                {
                    this.value = value;
                    EventHandler evnt = Changed;
                    if (evnt != null)
                    {
                        // Handlers receive this locator as sender and null, not EventArgs.Empty,
                        // as the event args.
                        evnt(this, null);
                    }
                }
            }
        }
        public LocatorType op_Implicit()
        {
            return value;
        }

        public static implicit operator LocatorType(Locator locator)
        {
            return locator.op_Implicit();
        }

        /// <summary>
        /// The caller must pass a valid pointer; the value it points to is returned whether or not
        /// it changed the state.
        /// </summary>
        public unsafe LocatorType op_Assign(LocatorType* newValue)
        {
            if (value != *newValue)
            {
                value = *newValue;
                EventHandler evnt = Changed;
                if (evnt != null)
                {
                    evnt(this, null);
                }
            }

            return *newValue;
        }

        public void Connect(ushort pid)
        {
            // A pid's position in UsbPid plus one gives the type, so 288, at index 1, gives type
            // 2; an unlisted pid makes IndexOf return -1 and so gives type 0.
            LocatorType newType = (LocatorType)(Array.IndexOf(UsbPid, pid) + 1);
            if (value != newType)
            {
                value = newType;
                EventHandler evnt = Changed;
                if (evnt != null)
                {
                    evnt(this, null);
                }
            }
        }

        public void Disconnect()
        {
            if (value != LocatorType.None)
            {
                value = LocatorType.None;
                EventHandler evnt = Changed;
                if (evnt != null)
                {
                    evnt(this, null);
                }
            }
        }

        public string Name
        {
            get
            {
                // The enum's integer value indexes Names directly, so a type outside 0 to 10
                // throws IndexOutOfRangeException.
                return Names[(int)value];
            }
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public bool IsConfigurable
        {
            get
            {
                LocatorType val = value;
                // Relies on the enum's declaration order: every type declared from vLocPro through
                // vLocVB counts.
                return (val >= LocatorType.vLocPro && val <= LocatorType.vLocVB);
            }
        }

        public bool SupportsWebUpdate
        {
            get
            {
                LocatorType val = value;
                return (val >= LocatorType.vLocPro && val <= LocatorType.vLocVB);
            }
        }

        public bool SupportsDatalog
        {
            get
            {
                LocatorType val = value;
                // Same range as IsConfigurable, except that vLoc9800 is left out.
                return (val >= LocatorType.vLocPro && val <= LocatorType.vLocVB) && val != LocatorType.vLoc9800;
            }
        }

        private static string[] Names = { 
            "Unknown", "vLocPro", "vLoc-Boot", "vLocPro2", "vLoc-DM2", "vLoc-ML2", "vLoc-9800", "vLoc-3H", 
            "vLoc-VB", "vLoc-5000", "vLoc-UTTO"
        };

        /// <summary>
        /// Entry i stands for type i + 1, as Connect reads it.
        /// </summary>
        private static ushort[] UsbPid = { 
            4761, 288, 289, 290, 291, 292, 293, 294, 295, 296
        };

        // String table ids of the Data Logs tab's texts.
        public const int TEXT_STR1054 = 1054;
        public const int TEXT_STR1087 = 1087;
        public const int TEXT_STR1147 = 1147;
        public const int TEXT_STR1148 = 1148;
        public const int TEXT_STR1149 = 1149;
        public const int TEXT_STR1150 = 1150;
        public const int TEXT_STR1151 = 1151;
        public const int TEXT_STR1152 = 1152;
        public const int TEXT_STR1153 = 1153;
        public const int TEXT_STR1154 = 1154;
        public const int TEXT_STR1155 = 1155;
        public const int TEXT_STR1156 = 1156;
        public const int TEXT_STR1157 = 1157;
        public const int TEXT_STR1158 = 1158;
        public const int TEXT_STR1159 = 1159;
        public const int TEXT_STR1160 = 1160;
    }
}
