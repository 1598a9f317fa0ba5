/*
 * Arm stores the array, target and direction and sizes the bar; the Shown handler passes them to
 * the single Downloader, whose events come back as TransferProgress and TransferComplete. Setting
 * DialogResult in TransferComplete ends ShowDialog, so the caller reads the outcome from its
 * return value. Each arm covers one area, so Form1 arms and shows once per area.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace vLocFormsCpp
{
    /// <summary>
    /// The one modal dialog that moves a memory area to or from the locator. Download or Upload
    /// arms a transfer, ShowDialog runs it with a progress bar and closes when it completes: OK
    /// when every step passed, Abort when one failed. An upload fills the caller's array.
    /// </summary>
    public class DownloadPopup : Form
    {
        private static DownloadPopup downloadPopup;

        private Downloader downloader;
        private ProgressBar progressBar;
        private Label statusLabel;
        private byte[] data;
        private DOWNLOAD_TARGET target;
        private DOWNLOAD_DIRECTION direction;

        /// <summary>
        /// Created on the first call and reused after that, so the UsbHandle that Form1 sets
        /// carries over to every later transfer.
        /// </summary>
        public static DownloadPopup Instance()
        {
            if (downloadPopup == null)
                downloadPopup = new DownloadPopup();
            return downloadPopup;
        }

        private DownloadPopup()
        {
            progressBar = new ProgressBar();
            progressBar.SetBounds(12, 40, 300, 20);
            statusLabel = new Label();
            statusLabel.SetBounds(12, 12, 300, 20);
            Controls.Add(progressBar);
            Controls.Add(statusLabel);
            ClientSize = new Size(324, 72);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            // With no close box the title bar gives no way out; the dialog ends when
            // TransferComplete sets DialogResult.
            ControlBox = false;
            StartPosition = FormStartPosition.CenterParent;

            downloader = new Downloader();
            downloader.ProgressChanged += TransferProgress;
            downloader.RunWorkerCompleted += TransferComplete;
            // Starting on Shown makes the worker begin only once the modal dialog is up to receive
            // its events.
            Shown += (sender, e) => StartTransfer();
        }

        /// <summary>
        /// The locator's USB handle, -1 when none is connected.
        /// </summary>
        public nint UsbHandle
        {
            get { return downloader.UsbHandle; }
            set { downloader.UsbHandle = value; }
        }

        public void Download(byte[] dataArray, DOWNLOAD_TARGET downloadTarget)
        {
            Arm(dataArray, downloadTarget, DOWNLOAD_DIRECTION.Down);
        }

        public void Upload(byte[] dataArray, DOWNLOAD_TARGET downloadTarget)
        {
            Arm(dataArray, downloadTarget, DOWNLOAD_DIRECTION.Up);
        }

        private void Arm(byte[] dataArray, DOWNLOAD_TARGET downloadTarget, DOWNLOAD_DIRECTION transferDirection)
        {
            data = dataArray;
            target = downloadTarget;
            direction = transferDirection;
            Text = (transferDirection == DOWNLOAD_DIRECTION.Down ? "Download " : "Upload ") + downloadTarget;
            statusLabel.Text = "";
            // The bar counts bytes, because the Downloader reports addresses: for a 2000-byte
            // array it shows 0, then 1024, then 2000, which is full.
            progressBar.Maximum = dataArray.Length;
            progressBar.Value = 0;
        }

        private void StartTransfer()
        {
            if (direction == DOWNLOAD_DIRECTION.Down)
                downloader.Download(data, target);
            else
                downloader.Upload(data, target);
        }

        private void TransferProgress(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is int)
                progressBar.Value = System.Math.Min((int)e.UserState, progressBar.Maximum);
            else
                statusLabel.Text = e.UserState as string;
        }

        private void TransferComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            // Error is checked before Result is cast, because Result throws when the worker
            // failed.
            DialogResult = (e.Error == null && (bool)e.Result) ? DialogResult.OK : DialogResult.Abort;
        }
    }
}
