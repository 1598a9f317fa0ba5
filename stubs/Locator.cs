// Stand-in for the locator, a device, and its USB HID link.
namespace vLocFormsCpp
{
    public static unsafe partial class Module1
    {
        private static byte[] hidIn = new byte[64];
        private static byte[] hidOut = new byte[64];

        /// <summary>
        /// The handle of the connected locator and its USB PID; -1 when none is present.
        /// </summary>
        public static nint HidFindLocator(out ushort pid)
        {
            pid = 0;
            string folder = System.Environment.GetEnvironmentVariable("MYLOCATOR2_LOCATOR");
            if (folder == null || !System.IO.File.Exists(System.IO.Path.Combine(folder, "pid")))
                return -1;
            pid = ushort.Parse(System.IO.File.ReadAllText(System.IO.Path.Combine(folder, "pid")).Trim());
            return 1;
        }

        public static byte* HidInBuffer()
        {
            throw new System.NotImplementedException();
        }

        public static byte* HidOutBuffer()
        {
            throw new System.NotImplementedException();
        }

        public static uint HidUniversalCommand(nint handle, uint command, int timeout)
        {
            throw new System.NotImplementedException();
        }
    }
}
