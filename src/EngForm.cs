/*
 * Provides a tab that starts a data capture on a USB device through a Downloader worker and can
 * record each progress report to a text file. Plug and unplug notifications pass the device handle
 * to the worker and refresh the Start button. Progress events update three labels and, while
 * recording, append a row. Start Capture opens the file and Stop Capture closes it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Globalization;

namespace vLocFormsCpp
{
	/// <summary>
	/// Summary description for EngForm.
	/// </summary>
	public partial class EngForm : BaseLib.TabBase
	{
		protected vLocFormsCpp.Downloader DownloadController;
		private System.Windows.Forms.Button btnStart;
		private System.Windows.Forms.Button btnStartCapture;
        private System.Windows.Forms.SaveFileDialog saveFileDialog1;
        
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Open only between Start Capture and Stop Capture; captureIsRunning tells whether it may
		/// be written or closed.
		/// </summary>
		StreamWriter                    captureWriter;
        /// <summary>
        /// Reset to zero at each Start Capture and advanced only for rows written, so rows are
        /// numbered from 0.
        /// </summary>
        int                             dataCount;
        private Label labelCount;
        private Label labelBottom;
        private Label labelTop;

		public EngForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Runs after InitializeComponent because it needs the controls to exist, and it
			// replaces their designer texts with texts for the current language.
			SetMuiUI();
			DownloadController = new vLocFormsCpp.Downloader();
            // Both handlers run on the worker's events, so this form reacts to the capture without
            // polling.
            DownloadController.RunWorkerCompleted += new RunWorkerCompletedEventHandler(DataCaptureComplete);
            DownloadController.ProgressChanged += new ProgressChangedEventHandler(DataCaptureProgress);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		private void ReleaseComponents()
		{
			if( components != null )
				components.Dispose();
			// A recording still running keeps its rows.
			if( captureIsRunning )
				captureWriter.Close();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// The finally makes sure the base class still disposes even if closing the writer
				// throws.
				try
				{
					ReleaseComponents();
				}
				finally
				{
					base.Dispose(true);
				}
				return;
			}
			base.Dispose(false);
		}


		protected void UpdateStartButton()
		{
			// Start is enabled only while a device handle other than -1 is held and no
			// capture is Busy.
			btnStart.Enabled = ( UsbHandle != -1 ) && (!Busy);
		}


		protected override void OnPlugged()
		{
			UpdateStartButton();
			// Hands the new handle to the worker so that a later Start talks to the device that
			// was just plugged in.
			DownloadController.UsbHandle = UsbHandle;
		}


		protected override void OnUnplugged()
		{
			UpdateStartButton();
			DownloadController.UsbHandle = UsbHandle;
			// -1 is the no-device value that UpdateStartButton tests, so the controller
			// is left without a live handle after unplug.
			DownloadController.UsbHandle = -1;
		}

		#region Windows Form Designer generated code

		private void InitializeComponent()
		{
            this.btnStart = new System.Windows.Forms.Button();
            this.btnStartCapture = new System.Windows.Forms.Button();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.labelCount = new System.Windows.Forms.Label();
            this.labelBottom = new System.Windows.Forms.Label();
            this.labelTop = new System.Windows.Forms.Label();
            this.btnStopCapture = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // btnStart
            // 
            this.btnStart.Enabled = false;
            this.btnStart.Location = new System.Drawing.Point(44, 56);
            this.btnStart.Name = "btnStart";
            this.btnStart.Size = new System.Drawing.Size(57, 28);
            this.btnStart.TabIndex = 1;
            this.btnStart.Text = "Start";
            this.btnStart.UseVisualStyleBackColor = true;
            this.btnStart.Click += new System.EventHandler(this.btnStart_Click);
            // 
            // btnStartCapture
            // 
            this.btnStartCapture.Location = new System.Drawing.Point(172, 49);
            this.btnStartCapture.Name = "btnStartCapture";
            this.btnStartCapture.Size = new System.Drawing.Size(75, 42);
            this.btnStartCapture.TabIndex = 10;
            this.btnStartCapture.Text = "Start Capture";
            this.btnStartCapture.UseVisualStyleBackColor = true;
            this.btnStartCapture.Click += new System.EventHandler(this.btnStartCapture_Click);
            // 
            // labelCount
            // 
            this.labelCount.AutoSize = true;
            this.labelCount.Location = new System.Drawing.Point(53, 246);
            this.labelCount.Name = "labelCount";
            this.labelCount.Size = new System.Drawing.Size(61, 17);
            this.labelCount.TabIndex = 11;
            this.labelCount.Text = "Count: 0";
            // 
            // labelBottom
            // 
            this.labelBottom.AutoSize = true;
            this.labelBottom.Location = new System.Drawing.Point(53, 155);
            this.labelBottom.Name = "labelBottom";
            this.labelBottom.Size = new System.Drawing.Size(33, 17);
            this.labelBottom.TabIndex = 12;
            this.labelBottom.Text = "B: 0";
            // 
            // labelTop
            // 
            this.labelTop.AutoSize = true;
            this.labelTop.Location = new System.Drawing.Point(53, 172);
            this.labelTop.Name = "labelTop";
            this.labelTop.Size = new System.Drawing.Size(33, 17);
            this.labelTop.TabIndex = 13;
            this.labelTop.Text = "T: 0";
            // 
            // btnStopCapture
            // 
            this.btnStopCapture.Enabled = false;
            this.btnStopCapture.Location = new System.Drawing.Point(264, 49);
            this.btnStopCapture.Name = "btnStopCapture";
            this.btnStopCapture.Size = new System.Drawing.Size(75, 42);
            this.btnStopCapture.TabIndex = 14;
            this.btnStopCapture.Text = "Stop Capture";
            this.btnStopCapture.UseVisualStyleBackColor = true;
            this.btnStopCapture.Click += new System.EventHandler(this.btnStopCapture_Click);
            // 
            // EngForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(601, 318);
            this.Controls.Add(this.btnStopCapture);
            this.Controls.Add(this.labelTop);
            this.Controls.Add(this.labelBottom);
            this.Controls.Add(this.labelCount);
            this.Controls.Add(this.btnStartCapture);
            this.Controls.Add(this.btnStart);
            this.Name = "EngForm";
            this.Text = "EngForm";
            this.Load += new System.EventHandler(this.EngForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private void btnStart_Click(object sender, System.EventArgs e)
		{
			// Busy is set before UpdateStartButton so that the button is already disabled when the
			// capture starts.
			Busy = true;

			UpdateStartButton();
			DownloadController.StartDataCapture();
		}

		private void DataCaptureProgress(Object sender, ProgressChangedEventArgs e)
		{
			// Reports whose UserState is not a float array are ignored; the code reads indexes 0
			// and 1 as bottom and top.
			float[] data = e.UserState as float[];

			if (data != null)
			{
                if (captureIsRunning)
                {
                    // One row per report: count, bottom, top, for example "0,1.5,2.25", with a decimal
                    // point in every language so that the commas stay the only separators.
                    captureWriter.WriteLine(dataCount.ToString() + "," + data[0].ToString(CultureInfo.InvariantCulture) + "," + data[1].ToString(CultureInfo.InvariantCulture));
                    dataCount++;

                }
                // Unlike the file, these labels format numbers in the current culture.
                labelCount.Text = "Count: " + dataCount.ToString();
                labelBottom.Text = "B: " + data[0].ToString();
                labelTop.Text = "T: " + data[1].ToString();
			}
		}

        bool captureIsRunning;
        private Button btnStopCapture;

        private void btnStartCapture_Click(object sender, EventArgs e)
        {
            // If the dialog is cancelled or the name is empty, nothing changes and no file is
            // opened.
            if (saveFileDialog1.ShowDialog() != DialogResult.OK || saveFileDialog1.FileName.Length == 0)
                return;
            captureWriter = new StreamWriter(saveFileDialog1.FileName);

            dataCount = 0;
            captureIsRunning = true;

            btnStartCapture.Enabled = false;
            btnStopCapture.Enabled = true;
        }

        private void btnStopCapture_Click(object sender, EventArgs e)
        {
            // Closing flushes the buffered rows to disk; the flag is cleared afterwards so that
            // progress events stop writing.
            captureWriter.Close();
            captureIsRunning = false;

            btnStartCapture.Enabled = true;
            btnStopCapture.Enabled = false;
        }

        private void EngForm_Load(object sender, EventArgs e)
        {

        }

        protected void SetMuiUI()
        {
            // Layout is suspended while the four texts change, so the form lays out once at the
            // end.
            this.SuspendLayout();
            //1036
            this.btnStart.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1036);
            //1037
            this.btnStartCapture.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1037);
            //1038
            this.labelCount.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1038);
            //1039
            this.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, 1039);
            this.ResumeLayout(false);
            this.PerformLayout();
        }


	
		
	}
}
