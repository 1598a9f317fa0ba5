// Stand-in for the locator, a device, and its USB HID link.
// The locator is present while the environment variable MYLOCATOR2_LOCATOR names a folder holding
// a file "pid" (its decimal USB PID). The folder is the locator's memory:
//   <DOWNLOAD_TARGET name>.bin  one file per memory area (Code.bin, HardwareConfig.bin, ...,
//                               LocatorLogUpload.bin); a missing file or a short one reads as
//                               erased flash (0xFF) past its end.
//   version                     the firmware version, "major.minor".
//   capture.csv                 data capture readings, "bottom,top" per line.
//   corrupt                     optional: packet addresses, one per line, whose first data byte
//                               the link corrupts on its way into the locator's RAM.
// Downloads go into RAM (a packet at address 0 starts a new image); the program flash command
// writes RAM into the target's file. Command codes are those of Downloader.cs, UploadForm.cs and
// DownloadForm.cs; the reply is command + 0x1000, or 0 when the locator does not answer.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace vLocFormsCpp
{
    public static unsafe partial class Module1
    {
        private static byte* hidIn = (byte*)Marshal.AllocHGlobal(64);
        private static byte* hidOut = (byte*)Marshal.AllocHGlobal(64);
        private static MemoryStream ram = new MemoryStream();
        private static int captureLine;
        private static string flashedArea;

        /// <summary>
        /// The handle of the connected locator and its USB PID; -1 when none is present.
        /// </summary>
        public static nint HidFindLocator(out ushort pid)
        {
            pid = 0;
            string folder = Environment.GetEnvironmentVariable("MYLOCATOR2_LOCATOR");
            if (folder == null || !File.Exists(Path.Combine(folder, "pid")))
                return -1;
            pid = ushort.Parse(File.ReadAllText(Path.Combine(folder, "pid")).Trim());
            return 1;
        }

        public static byte* HidInBuffer()
        {
            return hidIn;
        }

        public static byte* HidOutBuffer()
        {
            return hidOut;
        }

        public static uint HidUniversalCommand(nint handle, uint command, int timeout)
        {
            ushort pid;
            if (handle == -1 || handle != HidFindLocator(out pid))
                return 0;
            string folder = Environment.GetEnvironmentVariable("MYLOCATOR2_LOCATOR");
            byte* tx = hidOut;
            byte* rx = hidIn;

            switch (command)
            {
                case 0x1101: // download setup
                    break;
                case 0x1102: // code packet
                    WriteRam(folder, *(int*)(tx + 3), tx + 7, 32);
                    *(int*)(rx + 3) = *(int*)(tx + 3);
                    break;
                case 0x1103: // version
                    string versionFile = Path.Combine(folder, "version");
                    if (!File.Exists(versionFile))
                        return 0;
                    Version version = new Version(File.ReadAllText(versionFile).Trim());
                    rx[3] = (byte)version.Minor;
                    rx[4] = (byte)version.Major;
                    break;
                case 0x1105: // program flash
                    flashedArea = AreaFile(folder, (DOWNLOAD_TARGET)tx[3]);
                    File.WriteAllBytes(flashedArea, ram.ToArray());
                    break;
                case 0x1107: // flash CRC: the area last programmed against RAM
                    byte[] flash = File.ReadAllBytes(flashedArea);
                    if (Downloader.Crc32(flash, flash.Length) != Downloader.Crc32(ram.ToArray(), (int)ram.Length))
                        return 0;
                    break;
                case 0x1108: // program pointer, to the code area
                    if (!File.Exists(AreaFile(folder, DOWNLOAD_TARGET.Code)))
                        return 0;
                    break;
                case 0x1109: // data packet
                    if (tx[3] == (byte)DOWNLOAD_TARGET.Code)
                        return 0;
                    WriteRam(folder, *(int*)(tx + 4), tx + 9, tx[8]);
                    *(int*)(rx + 4) = *(int*)(tx + 4);
                    break;
                case 0x110A: // RAM CRC
                    int count = *(int*)(tx + 3);
                    if (ram.Length < count || Downloader.Crc32(ram.GetBuffer(), count) != *(uint*)(tx + 7))
                        return 0;
                    break;
                case 0x110B: // upload packet
                    int address = *(int*)(tx + 4);
                    byte[] area = new byte[32];
                    for (int i = 0; i < 32; ++i)
                        area[i] = 0xFF;
                    string areaFile = AreaFile(folder, (DOWNLOAD_TARGET)tx[3]);
                    if (File.Exists(areaFile))
                        using (FileStream stream = File.OpenRead(areaFile))
                        {
                            stream.Position = address;
                            stream.Read(area, 0, 32);
                        }
                    *(int*)(rx + 4) = address;
                    Marshal.Copy(area, 0, (IntPtr)(rx + 8), 32);
                    break;
                case 0x110C: // capture: the next reading, none after the last
                    string captureFile = Path.Combine(folder, "capture.csv");
                    string[] lines = File.Exists(captureFile) ? File.ReadAllLines(captureFile) : new string[0];
                    if (captureLine >= lines.Length)
                    {
                        captureLine = 0;
                        return 0;
                    }
                    string[] reading = lines[captureLine++].Split(',');
                    *(float*)(rx + 3) = float.Parse(reading[0], CultureInfo.InvariantCulture);
                    *(float*)(rx + 7) = float.Parse(reading[1], CultureInfo.InvariantCulture);
                    break;
                case 0x110E: // clear the locate log
                    File.WriteAllBytes(AreaFile(folder, DOWNLOAD_TARGET.LocatorLogUpload), new byte[0]);
                    break;
                case 0x1112: // clear the A-frame log
                    File.WriteAllBytes(AreaFile(folder, DOWNLOAD_TARGET.AFrameLogUpload), new byte[0]);
                    break;
                case 0x1115: // clear the DM log
                    File.WriteAllBytes(AreaFile(folder, DOWNLOAD_TARGET.DmLogUpload), new byte[0]);
                    break;
                default:
                    return 0;
            }
            return command + 0x1000;
        }

        private static string AreaFile(string folder, DOWNLOAD_TARGET target)
        {
            return Path.Combine(folder, target + ".bin");
        }

        /// <summary>
        /// Puts count bytes from data into RAM at address, through the link's faults.
        /// </summary>
        private static void WriteRam(string folder, int address, byte* data, int count)
        {
            byte[] bytes = new byte[count];
            Marshal.Copy((IntPtr)data, bytes, 0, count);
            string corruptFile = Path.Combine(folder, "corrupt");
            if (File.Exists(corruptFile) && File.ReadAllLines(corruptFile).Contains(address.ToString()))
                bytes[0] ^= 0xFF;
            if (address == 0)
                ram.SetLength(0);
            ram.Position = address;
            ram.Write(bytes, 0, count);
        }
    }
}
