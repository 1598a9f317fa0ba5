/*
 * Runs USB HID transfers to a device on a BackgroundWorker thread. Download and StartDataCapture
 * set the fields that DownloadTask reads, then start the worker. DownloadTask picks continuous
 * capture, upload, a code download or a data download, and walks a chain in which each step runs
 * only if the one before succeeded; the final bool becomes the result. Each step sends a command
 * through Module1.HidUniversalCommand on UsbHandle and passes when the reply equals the command
 * plus 0x1000, e.g. 0x1105 expects 0x2105. Progress reports carry either a byte count or a step
 * label.
 */
using System.ComponentModel;

namespace vLocFormsCpp
{
    public partial class Downloader : BackgroundWorker
    {
        private System.ComponentModel.Container components;

        /// <summary>
        /// Public so the owner can supply the device handle; the parameterless constructor sets it
        /// to -1.
        /// </summary>
        public nint UsbHandle;

        protected byte[] FlashImage;
        protected int ByteCount;
        protected DOWNLOAD_TARGET DownloadTarget;
        protected DOWNLOAD_DIRECTION TransferDirection;
        /// <summary>
        /// True from StartDataCapture until the capture ends; DownloadTask checks it before the
        /// transfer direction.
        /// </summary>
        protected bool ContinuousUploadActive;

        public Downloader(IContainer container)
        {
            ///
            /// Required for Windows.Forms Class Composition Designer support
            ///
            container.Add(this);
            InitializeComponent();
        }


        /// <summary>
        /// Only this constructor enables progress reports and hooks DownloadTask to DoWork.
        /// </summary>
        public Downloader()
        {
            InitializeComponent();

            UsbHandle = -1;

            WorkerReportsProgress = true;

            DoWork += new DoWorkEventHandler(DownloadTask);
        }

        /// <summary>
        /// Drops trailing 0xff bytes from the count. A 10-byte image ending 0x12, 0xff, 0xff gives
        /// ByteCount 8; an all-0xff image gives 1; an empty one gives 0.
        /// </summary>
        public void Download(byte[] flashImage, DOWNLOAD_TARGET target)
        {
            FlashImage = flashImage;
            ByteCount = flashImage.Length;
            do
            {
                --ByteCount;
            } while (ByteCount > 0 && flashImage[ByteCount] == 0xff);
            ++ByteCount;

            DownloadTarget = target;
            TransferDirection = DOWNLOAD_DIRECTION.Down;
            RunWorkerAsync();
        }

        /// <summary>
        /// Uses the loader image's Length as it stands, with no 0xff trimming, and always targets
        /// Code.
        /// </summary>
        public void Download(LdrImage image)
        {
            FlashImage = image.MemoryImage;
            ByteCount = image.Length;
            DownloadTarget = DOWNLOAD_TARGET.Code;
            RunWorkerAsync();
        }

        public void StartDataCapture()
        {
            ContinuousUploadActive = true;
            RunWorkerAsync();
        }

        protected void DownloadTask(object sender, DoWorkEventArgs e)
        {
            bool retVal;

            if (ContinuousUploadActive)
            {
                retVal = RunDataCapture();
                // Cleared so that the next RunWorkerAsync takes a transfer path again.
                ContinuousUploadActive = false;
            }
            else if (TransferDirection == DOWNLOAD_DIRECTION.Up)
            {
                retVal = UploadData();
            }
            else if (DownloadTarget == DOWNLOAD_TARGET.Code)
            {
                // The code path runs setup, image transfer, RAM CRC check, flash programming,
                // flash CRC check and then the pointer step; the data path below leaves out setup
                // and the pointer.
                retVal = DownloadSetup();
                if (retVal == true)
                {
                    retVal = DownloadImage();
                    if (retVal == true)
                    {
                        retVal = CheckRamCrc();
                        if (retVal == true)
                        {
                            retVal = ProgramFlash();
                            if (retVal == true)
                            {
                                retVal = CheckFlashCrc();
                                if (retVal == true)
                                {
                                    retVal = ProgramPointer();
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                retVal = DownloadData();
                if (retVal == true)
                {
                    retVal = CheckRamCrc();
                    if (retVal == true)
                    {
                        retVal = ProgramFlash();
                        if (retVal == true)
                        {
                            retVal = CheckFlashCrc();
                        }
                    }
                }
            }

            // The pause runs on every path, whether the steps succeeded or failed, before the
            // result is stored.
            Module1.Sleep(300);
            e.Result = retVal;
        }

        protected bool DownloadSetup()
        {
            return Module1.HidUniversalCommand(UsbHandle, 0x1101, 200) == 0x2101;
        }

        protected bool DownloadImage()
        {
            // DownloadData is tried first; only if it fails is the image sent as address-tagged
            // packets.
            bool retVal = DownloadData();
            if (!retVal)
                retVal = DownloadCodePackets();
            return retVal;
        }

        protected unsafe bool DownloadCodePackets()
        {
            byte* tx;
            byte* rx;
            int address = 0;
            int pkt_count = 0;
            bool retVal = false;

            tx = Module1.HidOutBuffer();
            rx = Module1.HidInBuffer();

            *tx = 0;
            // Each packet has 0 in tx[0], the little-endian address in tx[3..6] and then 32 image
            // bytes. The address advances by 32 per packet, so ByteCount 100 sends packets at 0,
            // 32, 64 and 96 and leaves address at 128.
            while (address < ByteCount)
            {
                byte* p = tx + 3;

                // Add Address
                *p++ = (byte)(address & 0xff);
                *p++ = (byte)((address >> 8) & 0xff);
                *p++ = (byte)((address >> 16) & 0xff);
                *p++ = (byte)((address >> 24) & 0xff);

                // Add Data
                for (uint i = 32; i > 0; --i)
                {
                    *p++ = FlashImage[address++];
                }

                // This loop makes exactly one attempt; a larger starting value would allow more.
                for (int retries = 1; retries-- > 0; )
                {
                    retVal = false;
                    // The reply code is cut to 16 bits before the comparison.
                    if ((ushort)Module1.HidUniversalCommand(UsbHandle, 0x1102, 1200) == 0x2102)
                    {
                        // The reply must echo the packet address
                        retVal = true;
                        for (int r = 0; r < 4; ++r)
                        {
                            if (rx[3 + r] != tx[3 + r])
                            {
                                retVal = false;
                                break;
                            }
                        }
                    }

                    if (retVal)
                        break;
                }

                // A failed packet ends the transfer, and false is returned after one last progress
                // report.
                if (!retVal)
                    break;

                // Progress is reported every 32 packets, i.e. every 1024 bytes, with the byte
                // address as the user state.
                if (++pkt_count >= 32)
                {
                    pkt_count = 0;
                    ReportProgress(0, address);
                }
            }

            ReportProgress(0, address);

            return retVal;
        }

        protected unsafe bool ProgramFlash()
        {
            byte* tx = Module1.HidOutBuffer();

            // Here and in CheckFlashCrc the user state is a string rather than an int, so the
            // progress handler has to accept both.
            ReportProgress(0, "Programming Flash");

            *tx = 0;
            *(tx + 3) = (byte)DownloadTarget;
            *(tx + 4) = 0;
            // The target value sits in tx[3] of the shared output buffer before the command is
            // sent.
            return Module1.HidUniversalCommand(UsbHandle, 0x1105, 20000) == 0x2105;
        }

        protected bool CheckFlashCrc()
        {
            ReportProgress(0, "Checking Flash CRC");

            return Module1.HidUniversalCommand(UsbHandle, 0x1107, 2500) == 0x2107;
        }

        protected bool ProgramPointer()
        {
            return Module1.HidUniversalCommand(UsbHandle, 0x1108, 2000) == 0x2108;
        }

        #region Properties

        public DOWNLOAD_DIRECTION Direction { get { return TransferDirection; } }

        #endregion

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        public void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Both branches pass disposing on to the base; the designer container is released only
            // on an explicit dispose.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
                base.Dispose(true);
            }
            else
            {
                base.Dispose(false);
            }
        }
    }
}
