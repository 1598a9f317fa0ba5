using System;

namespace vLocFormsCpp
{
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

        protected bool DownloadData()
        {
            throw new NotImplementedException();
        }

        protected bool UploadData()
        {
            throw new NotImplementedException();
        }

        protected bool RunDataCapture()
        {
            throw new NotImplementedException();
        }

        protected bool CheckRamCrc()
        {
            throw new NotImplementedException();
        }
    }
}
