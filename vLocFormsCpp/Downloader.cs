using System;
using System.Runtime.InteropServices;

namespace vLocFormsCpp
{
    /// <summary>
    /// The transfers that the locator's command set has no code for use codes of our own. In each
    /// report the fields start at byte 3, numbers little-endian:
    ///   0x1109 data packet: 3 DOWNLOAD_TARGET, 4..7 address, 8 count of data bytes (1..32), 9..40
    ///          the bytes; the reply 0x2109 echoes the address in rx bytes 4..7. The locator takes
    ///          data packets for its data areas only; code goes by 0x1102.
    ///   0x110A RAM CRC: 3..6 byte count, 7..10 the CRC-32 of that many bytes sent; the reply is
    ///          0x210A when the CRC-32 of the locator's RAM over that count matches, none otherwise.
    ///   0x110B upload packet: 3 DOWNLOAD_TARGET, 4..7 address; the reply 0x210B echoes the address
    ///          in rx bytes 4..7 and holds the area's 32 bytes from there in rx bytes 8..39.
    ///   0x110C capture: the reply 0x210C holds the bottom and top readings as floats in rx bytes
    ///          3..6 and 7..10; no reply when the locator has no reading.
    /// </summary>
    public partial class Downloader
    {
        /// <summary>
        /// Reads a memory area of the locator into buffer, up to its length.
        /// </summary>
        public void Upload(byte[] buffer, DOWNLOAD_TARGET target)
        {
            FlashImage = buffer;
            ByteCount = buffer.Length;
            DownloadTarget = target;
            TransferDirection = DOWNLOAD_DIRECTION.Up;
            RunWorkerAsync();
        }

        protected unsafe bool DownloadData()
        {
            byte* tx = Module1.HidOutBuffer();
            byte* rx = Module1.HidInBuffer();

            *tx = 0;
            tx[3] = (byte)DownloadTarget;
            for (int address = 0; address < ByteCount; address += 32)
            {
                int count = Math.Min(32, ByteCount - address);
                *(int*)(tx + 4) = address;
                tx[8] = (byte)count;
                Marshal.Copy(FlashImage, address, (IntPtr)(tx + 9), count);
                if (Module1.HidUniversalCommand(UsbHandle, 0x1109, 1200) != 0x2109 || *(int*)(rx + 4) != address)
                    return false;
                if (address % 1024 == 0)
                    ReportProgress(0, address);
            }
            ReportProgress(0, ByteCount);
            return true;
        }

        protected unsafe bool UploadData()
        {
            byte* tx = Module1.HidOutBuffer();
            byte* rx = Module1.HidInBuffer();

            *tx = 0;
            tx[3] = (byte)DownloadTarget;
            for (int address = 0; address < ByteCount; address += 32)
            {
                *(int*)(tx + 4) = address;
                if (Module1.HidUniversalCommand(UsbHandle, 0x110B, 1200) != 0x210B || *(int*)(rx + 4) != address)
                    return false;
                Marshal.Copy((IntPtr)(rx + 8), FlashImage, address, Math.Min(32, ByteCount - address));
                if (address % 1024 == 0)
                    ReportProgress(0, address);
            }
            ReportProgress(0, ByteCount);
            return true;
        }

        protected unsafe bool RunDataCapture()
        {
            float* reading = (float*)(Module1.HidInBuffer() + 3);

            while (Module1.HidUniversalCommand(UsbHandle, 0x110C, 1200) == 0x210C)
                ReportProgress(0, new float[] { reading[0], reading[1] });
            return true;
        }

        protected unsafe bool CheckRamCrc()
        {
            byte* tx = Module1.HidOutBuffer();

            ReportProgress(0, "Checking RAM CRC");
            *tx = 0;
            *(int*)(tx + 3) = ByteCount;
            *(uint*)(tx + 7) = Crc32(FlashImage, ByteCount);
            return Module1.HidUniversalCommand(UsbHandle, 0x110A, 2500) == 0x210A;
        }

        /// <summary>
        /// The CRC-32 (polynomial 0xEDB88320, as zip uses) of the first count bytes of data.
        /// </summary>
        internal static uint Crc32(byte[] data, int count)
        {
            uint crc = 0xFFFFFFFF;
            for (int i = 0; i < count; ++i)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; ++bit)
                    crc = (crc >> 1) ^ (0xEDB88320 & (0 - (crc & 1)));
            }
            return ~crc;
        }
    }
}
