/*
 * Routes a download worker's progress reports to the two progress bars and the status line, then
 * on completion sets the status, logs it, clears Busy and re-enables the buttons.
 */
using System;
using System.ComponentModel;

namespace vLocFormsCpp
{
    public partial class DownloadForm
    {
        private void DownloadProgress(object sender, ProgressChangedEventArgs e)
        {
            if (e.UserState is int)
            {
                // UserState is a byte count scaled to the bar: with Maximum 100, a 200000-byte
                // image and 50000 bytes sent, 100*50000/200000 = 25; multiplying before dividing
                // keeps the integer result from dropping to 0.
                this.progressBar1.Value = Math.Min(this.progressBar1.Maximum * (int)e.UserState / this.BlackfinImage.Length, this.progressBar1.Maximum);
                this.UpdateProgressBar2();
            }
            else if ((string)e.UserState == "Programming Flash")
            {
                // The flash timer moves progressBar1 while the locator programs its flash.
                this.progressBar1.Value = this.progressBar1.Minimum;
                this.flashTimer.Enabled = true;
                this.UpdateProgressBar2();
            }
            else
            {
                this.StatusLabel.Text = (string)e.UserState;
                this.raise_LogMessage((string)e.UserState);
            }
        }

        private void DownloadComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            this.flashTimer.Enabled = false;
            // Error is tested first because reading Result throws when the worker ended with an
            // exception.
            if (e.Error == null && (bool)e.Result)
            {
                this.FillProgressBars();
                this.StatusLabel.Text = "Download complete";
            }
            else
            {
                this.StatusLabel.Text = "Download failed";
            }
            this.raise_LogMessage(this.StatusLabel.Text);
            // Clearing Busy lets Form1's pending firmware check start on its next poll.
            this.Busy = false;
            this.UpdateDownloadButton();
            this.btnFileOpen.Enabled = true;
        }
    }
}
