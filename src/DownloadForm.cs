/*
 * Runs a software update tab that can check a web server for a newer application installer or
 * device firmware image, fetch it, and send a firmware image to a USB-attached locator. The
 * constructor wires the controls and a downloader, then starts an application update check at
 * once. A check reads a server document list into a cached table, picks the single matching
 * record, compares versions, asks the user and downloads the file through one shared web client.
 * Every finished or failed update step goes through a two-second timer that resets the state to
 * Idle, replays a USB plug change that arrived meanwhile and may start the device download on its
 * own. The update state and update type fields are shared by all of these steps and steer both the
 * progress bars and what happens when the timer fires.
 */
namespace vLocFormsCpp
{
    using BaseLib;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.IO;
    using System.Net;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    public partial class DownloadForm : TabBase
    {
        /// <summary>
        /// Read from the settings singleton on every access, so a changed server setting takes
        /// effect on the next request; URLs are built by appending relative paths to it.
        /// </summary>
        private static string MyLocatorUri { get { return Settings.Instance().UpdateServerUri; } }
        /// <summary>
        /// Anything other than Idle means a web update is in flight; plug and unplug events are
        /// deferred until the completion timer puts this back to Idle.
        /// </summary>
        private UpdateState updateState = UpdateState.Idle;
        /// <summary>
        /// Its numeric value picks the row of the weight table in UpdateProgressBar2, so it must be
        /// set before any progress is shown.
        /// </summary>
        private UpdateType updateType;

        private PictureBox okTick;
        private System.Windows.Forms.OpenFileDialog openFileDialog;

        /// <summary>
        /// Set when the USB device is plugged or unplugged during an update, so the change is
        /// applied once by webCompleteTimer_Tick.
        /// </summary>
        protected bool pluggedUnpluggedPending;

        private WebClient webClient;
        private bool authorizationRequired;

        /// <summary>
        /// Holds the firmware image; its LdrOk flag is one of the conditions for enabling the
        /// Download button.
        /// </summary>
        private LdrImage BlackfinImage;
        private Downloader DownloadController;

        /// <summary>
        /// Cache of the server's document list; once it has rows, later checks reuse it and skip
        /// the network request.
        /// </summary>
        private DataTable documentList;
        /// <summary>
        /// The one record chosen by WebUpdateCompleteChecking; its id, download name and file size
        /// are used for the download and for checking the saved file.
        /// </summary>
        private DataRow documentRecord;
        private string documentName;
        private string documentExt;
        private string filePath;
        private Version currentVersion;
        private string currentVersionText;
        private Version ldrVersion;
        private string newVersionText;
        /// <summary>
        /// Placed between the current and new version texts on the version label.
        /// </summary>
        private static string versionArrowText = "   =>   ";

        private System.Windows.Forms.Label titleLabel;
        private System.Windows.Forms.Label progressLabel1;
        private System.Windows.Forms.Timer flashTimer;
        private System.Windows.Forms.Timer webCompleteTimer;
        private System.Windows.Forms.ProgressBar progressBar2;
        private System.Windows.Forms.Label progressLabel2;
        private System.Windows.Forms.Label StatusLabel;
        private System.Windows.Forms.Button btnSkipUpdate;
        private System.Windows.Forms.ProgressBar progressBar1;
        private System.Windows.Forms.Button btnFileOpen;
        private System.Windows.Forms.Label SwVersionLabel;
        private System.Windows.Forms.Button btnDownload;
        private System.ComponentModel.IContainer components;

        public DownloadForm()
        {
            // The controls must exist before SetMuiUI writes localized text into them.
            this.InitializeComponent();
            this.SetMuiUI();

            this.BlackfinImage = new LdrImage();
            this.DownloadController = new Downloader();
            // Device download results come back through these two handlers, so they are attached
            // before any download can be started.
            this.DownloadController.RunWorkerCompleted += this.DownloadComplete;
            this.DownloadController.ProgressChanged += this.DownloadProgress;

            AppScope.Instance().AdvancedFeaturesChanged += this.AdvancedFeaturesChanged;
            // Called once by hand so the Download and File buttons start with the right
            // visibility, not only after the first change event.
            this.AdvancedFeaturesChanged(null, null);
            this.UpdateDownloadButton();

            // The web client must exist before WebAppUpdateStart below issues its first request;
            // this may also block on a proxy probe.
            this.CreateWebClient();

            this.documentList = new DataTable("document");
            // The columns are declared up front so the row filter in WebUpdateCompleteChecking can
            // name them even if the server XML lacks some of them.
            string[] docCols = { "name", "version-label", "download-name", "id", "category-id", "file-size", "discription", "updated-at" };
            for (int i = 0;  i < docCols.Length;  i++)
            {
                this.documentList.Columns.Add(docCols[i]);
            }

            this.WebAppUpdateStart();
        }

        private void DisposeComponents()
        {
            if (this.components != null)
            {
                this.components.Dispose();
            }
        }

        protected override void OnPlugged()
        {
            // While an update runs the device state is only recorded; webCompleteTimer_Tick calls
            // this method again once the state is Idle.
            if (this.updateState != UpdateState.Idle)
            {
                this.pluggedUnpluggedPending = true;
            }
            else
            {
                this.UpdateDownloadButton();
                // The downloader gets the live handle only when idle, so a running update never
                // sees the handle change under it.
                this.DownloadController.UsbHandle = this.UsbHandle;
            }
        }

        protected override void OnUnplugged()
        {
            if (this.updateState != UpdateState.Idle)
            {
                this.pluggedUnpluggedPending = true;
            }
            else
            {
                this.UpdateDownloadButton();
                // A handle of -1 marks that no device is attached; UpdateDownloadButton checks for
                // the same value.
                this.DownloadController.UsbHandle = -1;
            }
        }

        /// <summary>
        /// Starts a firmware check for the attached locator; the document name is the locator's
        /// text form and only ldr files match.
        /// </summary>
        public void WebLdrUpdateStart()
        {
            this.updateType = UpdateType.Ldr;

            this.titleLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.USBLocator);

            this.documentName = AppScope.Instance().UsbLocator.ToString();
            this.documentExt = "ldr";

            this.GetSoftwareVersion();
            // A failed version read ends the update through the completion timer, which then
            // clears LdrOk so the Download button stays off.
            if (this.ldrVersion == null)
            {
                this.SwVersionLabel.Text = "";
                this.okTick.Visible = false;
                this.WebUpdateFailed(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.LDRVersionReadError));
            }
            else
            {
                this.currentVersion = this.ldrVersion;
                // A locator that is not configurable only shows its version and a no-update
                // message; no server request is made and the state is left as it was.
                if (!AppScope.Instance().UsbLocator.IsConfigurable)
                {
                    this.ClearProgressBars();
                    string versionText = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.CurrentVersion) + this.currentVersion.ToString();
                    this.currentVersionText = versionText;
                    this.SwVersionLabel.Text = versionText;
                    this.okTick.Visible = false;
                    this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.NoSWUpdate);
                }
                else
                {
                    this.WebUpdateStartChecking();
                }
            }
        }

        private unsafe void GetSoftwareVersion()
        {
            // Pointer to the shared HID input buffer, which the command call below fills with the
            // device's reply.
            byte* hidInBuf = Module1.HidInBuffer();
            // Only when the reply code matches the expected value are buffer bytes 4 and 3 taken
            // as the major and minor version; any other reply leaves the version null.
            if (Module1.HidUniversalCommand(this.UsbHandle, 0x1103, 200) == 0x2103)
            {
                this.ldrVersion = new Version(hidInBuf[4], hidInBuf[3]);           // show 2-byte SW Version on MyLocator Update form
            }
            else
            {
                this.ldrVersion = null;
            }
        }

        /// <summary>
        /// Starts a check for the application installer, comparing against the running
        /// application's version; only zip downloads match.
        /// </summary>
        private void WebAppUpdateStart()
        {
            this.updateType = UpdateType.App;

            this.titleLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.SoftwareUpdate);

            this.documentName = "MyLocator2-Setup";
            this.documentExt = "zip";

            this.currentVersion = InfoForm.InfoFormInstance().AppVersion;
            this.WebUpdateStartChecking();
        }

        private void WebUpdateStartChecking()
        {
            // Busy is set first so UpdateDownloadButton disables the Download button for the whole
            // check.
            this.Busy = true;
            this.UpdateDownloadButton();

            this.okTick.Visible = false;

            this.titleLabel.Visible = true;

            this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Checking);
            this.StatusLabel.Visible = true;

            string versionText = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.CurrentVersion) + this.currentVersion.ToString();
            this.currentVersionText = versionText;

            this.SwVersionLabel.Text = versionText;
            this.SwVersionLabel.Visible = true;

            this.btnFileOpen.Enabled = false;
            this.btnSkipUpdate.Visible = true;

            this.progressBar1.Value = 0;
            this.progressLabel1.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.ReadingServerInfo);

            // Set before the request starts, so UpdateProgressBar2 and any plug event see the
            // Checking stage.
            this.updateState = UpdateState.Checking;

            if (this.documentList.Rows.Count == 0)
            {
                // The answer arrives in WebDownloadStringCompleted on the UI thread.
                this.webClient.DownloadStringAsync(new Uri(DownloadForm.MyLocatorUri + "documents.xml"));
            }
            else
            {
                // With a cached list the reading step counts as done, so the first bar is shown
                // full and the total bar gets the whole Checking weight.
                this.progressBar1.Value = this.progressBar1.Maximum;
                this.UpdateProgressBar2();
                this.WebUpdateCompleteChecking();
            }
        }

        private void WebDownloadStringCompleted(object sender, DownloadStringCompletedEventArgs e)
        {
            if (e.Error != null)
            {
                // A cancelled request was already reported by the Skip button through
                // WebUpdateCancel, so only a real failure is reported here.
                if (!e.Cancelled)
                    this.WebUpdateServerInfoFail();
                this.raise_LogMessage(e.Error.ToString());
            }
            else
            {
                this.raise_LogMessage(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.ServerQueryOk));
                StringReader input = new StringReader(e.Result);
                // Old rows are cleared so a fresh read does not add duplicates, which would make
                // the single-record match fail.
                this.documentList.Clear();
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs are ignored and no resolver is set, so reading the list does not fetch
                // outside resources.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                this.documentList.ReadXml(XmlReader.Create(input, settings));

                this.WebUpdateCompleteChecking();
            }
        }

        private void WebUpdateCompleteChecking()
        {
            // Matches category 6, the exact name and the wanted extension, for example name
            // 'MyLocator2-Setup' with a download name ending in '.zip' for the application.
            string checkString = string.Format("[category-id] = 6 AND name = '{0}' AND [download-name] LIKE '*.{1}'", this.documentName, this.documentExt);
            DataRow[] rows = this.documentList.Select(checkString);
            // Zero matches and duplicate matches are both treated as a server information failure.
            if (rows.Length != 1)
            {
                this.WebUpdateServerInfoFail();
            }
            else
            {
                DataRow row = rows[0];
                this.documentRecord = row;
                // The Version constructor throws on a label that is not a valid version string.
                Version newVersion = new Version(row["version-label"] as string);
                string newText = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.NewVersion) + newVersion.ToString();
                this.newVersionText = newText;
                this.SwVersionLabel.Text = currentVersionText + versionArrowText + newText;
                // Only equality counts as no update; any other server version, older or newer, is
                // offered to the user.
                if (newVersion == this.currentVersion)
                {
                    this.WebUpdateFailed(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.NoUpdateAvailable));
                    this.FillProgressBars();
                }
                else
                {
                    this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateAvailable);
                    if (MessageBox.Show(string.Format(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateWarning), this.documentName), AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.LocatorUpdate), MessageBoxButtons.OKCancel) == DialogResult.OK)
                    {
                        this.WebDownloadFileStart();
                    }
                    else
                    {
                        this.WebUpdateCancel();
                    }
                }
            }
        }

        private string LdrLibraryFolder()
        {
            // Downloaded firmware files are kept in a fixed folder under the user's local
            // application data, created on first use.
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Callato-Zennotia\\MyLocator2");
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            return path;
        }

        private void WebDownloadFileStart()
        {
            string fileName = this.documentRecord["download-name"] as string;

            // The installer is saved wherever the user chooses; cancelling the dialog ends the
            // update as cancelled.
            if (this.updateType == UpdateType.App)
            {
                SaveFileDialog dialog = new SaveFileDialog();
                dialog.FileName = fileName;
                if (dialog.ShowDialog() != DialogResult.OK)
                {
                    this.WebUpdateCancel();
                    return;
                }
                this.filePath = dialog.FileName;
            }
            else
            {
                this.filePath = Path.Combine(this.LdrLibraryFolder(), fileName);
                // A firmware file already saved with the expected size is reused and the network
                // download is skipped.
                if (this.ValidateDownloadFile())
                {
                    // The state goes through Saving before Complete so the total bar shows the
                    // Checking and Saving weights as passed.
                    this.updateState = UpdateState.Saving;
                    this.UpdateProgressBar2();
                    this.WebUpdateComplete("Found update file");
                    return;
                }
            }

            string documentID = this.documentRecord["id"] as string;

            string url = DownloadForm.MyLocatorUri + "documents/" + documentID + "/download";
            this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Saving) + fileName;
            this.progressLabel1.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Saving);

            // Set before the download starts so WebDownloadFileCompleted can tell a still-running
            // save from one that was cancelled.
            this.updateState = UpdateState.Saving;
            this.webClient.DownloadFileAsync(new Uri(url), this.filePath);
        }

        private void WebDownloadFileCompleted(object sender, AsyncCompletedEventArgs e)
        {
            // A failed download falls through to delete the partial file below.
            if (e.Error != null)
            {
                this.raise_LogMessage(e.Error.ToString());
            }
            else if (this.ValidateDownloadFile())
            {
                this.WebUpdateComplete("Saving complete");
                // Only the installer ends here with a prompt; a firmware file is loaded later by
                // the completion timer.
                if (this.updateType == UpdateType.App)
                {
                    this.FillProgressBars();
                    this.okTick.Visible = true;
                    if (MessageBox.Show(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateLocatorPrompt), AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.PromptTitle), MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2) == DialogResult.Yes)
                    {
                        // Exiting lets the user run the saved installer.
                        Application.Exit();
                    }
                }
                return;
            }

            // Reached on error or size mismatch; the failure message is only shown while the state
            // is still Saving, because Skip has already set Failed.
            File.Delete(this.filePath);
            if (this.updateState == UpdateState.Saving)
            {
                this.WebUpdateFailed("Saving failed");
            }
        }

        private bool ValidateDownloadFile()
        {
            if (!File.Exists(this.filePath))
            {
                return false;
            }
            // The file is only checked by length against the record's file-size value;
            // Convert.ToInt64 throws if that value is not a number.
            return new FileInfo(this.filePath).Length == Convert.ToInt64(this.documentRecord["file-size"]);
        }

        private void webCompleteTimer_Tick(object sender, EventArgs e)
        {
            // Turning itself off makes the timer fire once for each finished update step.
            this.webCompleteTimer.Enabled = false;

            this.raise_LogMessage("Server update ended");
            this.Busy = false;

            if (this.updateType == UpdateType.Ldr)
            {
                // Only a completed firmware update loads the file; a failed or cancelled one marks
                // the image as not usable.
                if (this.updateState == UpdateState.Complete)
                {
                    this.ReadLdrFile(this.filePath);
                }
                else
                {
                    this.BlackfinImage.LdrOk = false;
                    this.UpdateDownloadButton();
                }
            }

            this.updateState = UpdateState.Idle;

            this.btnSkipUpdate.Visible = false;
            this.btnFileOpen.Enabled = true;

            // Replays a plug or unplug that came in during the update, now that the state is Idle
            // and the handlers act on it.
            if (this.pluggedUnpluggedPending)
            {
                this.pluggedUnpluggedPending = false;
                if (this.UsbHandle != -1)
                {
                    this.OnPlugged();
                }
                else
                {
                    this.OnUnplugged();
                }
            }
            // If a valid image and an attached device leave the button enabled, the device
            // download starts on its own.
            if (this.btnDownload.Enabled)
            {
                this.btnDownload_Click(null, null);
            }
        }

        /// <summary>
        /// Creates and lays out the tab's controls; the flash timer ticks every 150 ms and the
        /// completion timer waits 2000 ms before it fires.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DownloadForm));
            this.btnFileOpen = new System.Windows.Forms.Button();
            this.SwVersionLabel = new System.Windows.Forms.Label();
            this.btnDownload = new System.Windows.Forms.Button();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            this.progressLabel1 = new System.Windows.Forms.Label();
            this.flashTimer = new System.Windows.Forms.Timer(this.components);
            this.progressBar2 = new System.Windows.Forms.ProgressBar();
            this.progressLabel2 = new System.Windows.Forms.Label();
            this.StatusLabel = new System.Windows.Forms.Label();
            this.btnSkipUpdate = new System.Windows.Forms.Button();
            this.webCompleteTimer = new System.Windows.Forms.Timer(this.components);
            this.titleLabel = new System.Windows.Forms.Label();
            this.okTick = new System.Windows.Forms.PictureBox();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.okTick)).BeginInit();
            this.SuspendLayout();
            // 
            // btnFileOpen
            // 
            this.btnFileOpen.Location = new System.Drawing.Point(181, 209);
            this.btnFileOpen.Name = "btnFileOpen";
            this.btnFileOpen.Size = new System.Drawing.Size(80, 25);
            this.btnFileOpen.TabIndex = 1;
            this.btnFileOpen.Text = "File";
            this.btnFileOpen.UseVisualStyleBackColor = true;
            this.btnFileOpen.Click += new System.EventHandler(this.btnFileOpen_Click);
            // 
            // SwVersionLabel
            // 
            this.SwVersionLabel.AutoSize = true;
            this.SwVersionLabel.Location = new System.Drawing.Point(132, 98);
            this.SwVersionLabel.Name = "SwVersionLabel";
            this.SwVersionLabel.Size = new System.Drawing.Size(101, 12);
            this.SwVersionLabel.TabIndex = 3;
            this.SwVersionLabel.Text = "Current Version:";
            this.SwVersionLabel.Visible = false;
            // 
            // btnDownload
            // 
            this.btnDownload.Location = new System.Drawing.Point(277, 209);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(80, 25);
            this.btnDownload.TabIndex = 4;
            this.btnDownload.Text = "Download";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // progressBar1
            // 
            this.progressBar1.Location = new System.Drawing.Point(155, 139);
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Size = new System.Drawing.Size(276, 18);
            this.progressBar1.TabIndex = 6;
            // 
            // progressLabel1
            // 
            this.progressLabel1.AutoSize = true;
            this.progressLabel1.Location = new System.Drawing.Point(44, 140);
            this.progressLabel1.Name = "progressLabel1";
            this.progressLabel1.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.progressLabel1.Size = new System.Drawing.Size(47, 15);
            this.progressLabel1.TabIndex = 7;
            this.progressLabel1.Text = "Page 1:";
            // 
            // flashTimer
            // 
            this.flashTimer.Interval = 150;
            this.flashTimer.Tick += new System.EventHandler(this.flashTimer_Tick);
            // 
            // progressBar2
            // 
            this.progressBar2.Location = new System.Drawing.Point(155, 163);
            this.progressBar2.Name = "progressBar2";
            this.progressBar2.Size = new System.Drawing.Size(276, 18);
            this.progressBar2.TabIndex = 8;
            // 
            // progressLabel2
            // 
            this.progressLabel2.AutoSize = true;
            this.progressLabel2.Location = new System.Drawing.Point(44, 164);
            this.progressLabel2.Name = "progressLabel2";
            this.progressLabel2.Size = new System.Drawing.Size(41, 15);
            this.progressLabel2.TabIndex = 9;
            this.progressLabel2.Text = "Total:";
            // 
            // StatusLabel
            // 
            this.StatusLabel.AutoSize = true;
            this.StatusLabel.Location = new System.Drawing.Point(132, 64);
            this.StatusLabel.Name = "StatusLabel";
            this.StatusLabel.Size = new System.Drawing.Size(143, 12);
            this.StatusLabel.TabIndex = 10;
            this.StatusLabel.Text = "Checking for updates...";
            this.StatusLabel.Visible = false;
            // 
            // btnSkipUpdate
            // 
            this.btnSkipUpdate.Location = new System.Drawing.Point(37, 60);
            this.btnSkipUpdate.Name = "btnSkipUpdate";
            this.btnSkipUpdate.Size = new System.Drawing.Size(64, 25);
            this.btnSkipUpdate.TabIndex = 11;
            this.btnSkipUpdate.Text = "Skip";
            this.btnSkipUpdate.UseVisualStyleBackColor = true;
            this.btnSkipUpdate.Visible = false;
            this.btnSkipUpdate.Click += new System.EventHandler(this.btnSkipUpdate_Click);
            // 
            // webCompleteTimer
            // 
            this.webCompleteTimer.Interval = 2000;
            this.webCompleteTimer.Tick += new System.EventHandler(this.webCompleteTimer_Tick);
            // 
            // titleLabel
            // 
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.titleLabel.Location = new System.Drawing.Point(131, 20);
            this.titleLabel.Name = "titleLabel";
            this.titleLabel.Size = new System.Drawing.Size(128, 15);
            this.titleLabel.TabIndex = 12;
            this.titleLabel.Text = "Application Update";
            this.titleLabel.Visible = false;
            // 
            // okTick
            // 
            this.okTick.Image = ((System.Drawing.Image)(resources.GetObject("okTick.Image")));
            this.okTick.Location = new System.Drawing.Point(64, 91);
            this.okTick.Name = "okTick";
            this.okTick.Size = new System.Drawing.Size(24, 24);
            this.okTick.TabIndex = 13;
            this.okTick.TabStop = false;
            this.okTick.Visible = false;
            // 
            // openFileDialog
            // 
            this.openFileDialog.Filter = "Software Update Files (*.ldr)|*.ldr";
            // 
            // DownloadForm
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(448, 267);
            this.Controls.Add(this.okTick);
            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.StatusLabel);
            this.Controls.Add(this.progressLabel2);
            this.Controls.Add(this.progressBar2);
            this.Controls.Add(this.progressLabel1);
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.btnDownload);
            this.Controls.Add(this.SwVersionLabel);
            this.Controls.Add(this.btnFileOpen);
            this.Controls.Add(this.btnSkipUpdate);
            this.Name = "DownloadForm";
            this.Text = "DownloadForm";
            ((System.ComponentModel.ISupportInitialize)(this.okTick)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private void UpdateDownloadButton()
        {
            bool enabled;
            // The button is enabled only with a device attached, a valid image loaded and no work
            // in progress.
            if ((this.UsbHandle != -1) && (this.BlackfinImage.LdrOk && !this.Busy))
            {
                enabled = true;
            }
            else
            {
                enabled = false;
            }
            this.btnDownload.Enabled = enabled;
            if (this.btnDownload.Enabled)
            {
                // When enabled, the label shows the current text followed by the new one, joined
                // by the arrow text.
                this.SwVersionLabel.Text = this.currentVersionText + versionArrowText + this.newVersionText;
            }
        }

        private void ClearProgressBars()
        {
            this.okTick.Visible = false;
            this.progressBar1.Value = this.progressBar1.Minimum;
            this.progressBar2.Value = this.progressBar2.Minimum;
            this.progressLabel1.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Progress);
        }

        private void FillProgressBars()
        {
            this.okTick.Visible = true;
            this.progressBar1.Value = this.progressBar1.Maximum;
            this.progressBar2.Value = this.progressBar2.Maximum;
        }

        private void UpdateProgressBar2()
        {
            this.UpdateProgressBar2(this.progressBar1.Value);
        }

        private void UpdateProgressBar2(int progress1)
        {
            int type = Convert.ToInt32(this.updateType);
            // Rows are App, Ldr and LocalLdr; columns are the weights of Checking, Saving, idle
            // and flashing, each row summing to 100.
            int[,] weights = new int[,] { { 20, 80, 0, 0 }, { 5, 20, 45, 30 }, { 0, 0, 60, 40 } };
            int total = 0;
            // Checking is stage 0 and Saving stage 1; any other state is stage 3 while the flash
            // timer runs, else stage 2.
            int stage = (this.updateState == UpdateState.Checking) ? 0 : ((this.updateState == UpdateState.Saving) ? 1 : (this.flashTimer.Enabled ? 3 : 2));
            for (int i = 0; i < stage; i++)
            {
                total += weights[type, i];
            }
            // Example: an Ldr update saving at 50 percent gives 5 + 20 * 50 / 100 = 15 on the
            // total bar.
            total += (weights[type, stage] * progress1) / 100;
            this.progressBar2.Value = total;
        }

        private void ReadLdrFile(string filePath)
        {
            this.raise_LogMessage(filePath);
            StreamReader reader = new FileInfo(filePath).OpenText();
            // The image sets its own LdrOk flag from what it reads.
            this.BlackfinImage.ReadFromStream(reader);
            reader.Close();
            if (this.BlackfinImage.LdrOk)
            {
                this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateReady);
                this.raise_LogMessage(string.Format("{0:D} records read", this.BlackfinImage.RecordCount));
                this.dataLoaded = true;
            }
            else
            {
                this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.InvalidUpdateFile);
                this.raise_LogMessage("Error reading file");
                // Only a downloaded firmware file is deleted when invalid; a file the user picked
                // with FileOpen is kept.
                if (this.updateType == UpdateType.Ldr)
                {
                    File.Delete(filePath);
                }
            }
            this.StatusLabel.Visible = true;
            this.UpdateDownloadButton();
        }

        public void FileOpen()
        {
            if (this.openFileDialog.ShowDialog() == DialogResult.OK)
            {
                FileInfo fileInfo = new FileInfo(this.openFileDialog.FileName);

                // Switches the weight row to LocalLdr, which has no Checking or Saving stage.
                this.updateType = UpdateType.LocalLdr;
                string versionText = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.FileVersion) + fileInfo.Name;
                this.newVersionText = versionText;
                this.SwVersionLabel.Text = versionText;
                this.SwVersionLabel.Visible = true;
                this.titleLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.USBLocator);
                this.ReadLdrFile(this.openFileDialog.FileName);
                // Done after reading, so the bars start empty for the device download that may
                // follow.
                this.ClearProgressBars();
            }
        }

        private void btnFileOpen_Click(object sender, EventArgs e)
        {
            this.FileOpen();
        }

        private void DownloadStart()
        {
            // Busy first so UpdateDownloadButton disables the button; File is disabled until the
            // update ends.
            this.Busy = true;
            this.UpdateDownloadButton();
            this.btnFileOpen.Enabled = false;
            this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.InProgress);
            this.raise_LogMessage("Download started");
            // The result comes back through the handlers attached in the constructor.
            this.DownloadController.Download(this.BlackfinImage);
        }

        private void btnDownload_Click(object sender, EventArgs e)
        {
            // Also called by webCompleteTimer_Tick with null arguments, which the method does not
            // read.
            this.okTick.Visible = false;
            this.DownloadStart();
        }

        private void flashTimer_Tick(object sender, EventArgs e)
        {
            // The first bar is capped at its maximum, since setting Value above Maximum throws.
            if (this.progressBar1.Value < this.progressBar1.Maximum)
            {
                this.progressBar1.Value++;
            }
            this.UpdateProgressBar2();
        }

        private void WebDownloadProgress(object sender, DownloadProgressChangedEventArgs e)
        {
            // WebClient reports 0 to 100, which matches the bar's default range.
            this.progressBar1.Value = e.ProgressPercentage;
            this.UpdateProgressBar2();
        }

        private void WebUpdateComplete(string status)
        {
            // The state must be set here, since webCompleteTimer_Tick decides from it whether to
            // load the firmware file.
            this.updateState = UpdateState.Complete;
            this.StatusLabel.Text = status;
            this.webCompleteTimer.Enabled = true;
        }

        private void WebUpdateFailed(string status)
        {
            this.updateState = UpdateState.Failed;
            this.StatusLabel.Text = status;
            this.webCompleteTimer.Enabled = true;
        }

        private void WebUpdateCancel()
        {
            this.WebUpdateFailed(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateCancelled));
        }

        private void WebUpdateServerInfoFail()
        {
            this.WebUpdateFailed(AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateServerInfoFailed));
        }

        private void btnSkipUpdate_Click(object sender, EventArgs e)
        {
            // Cancelling makes the completion handlers fire with Cancelled set; the state is then
            // already Failed, so they add no second failure message.
            if (this.webClient.IsBusy)
            {
                this.webClient.CancelAsync();
            }
            this.WebUpdateCancel();
        }

        private void AdvancedFeaturesChanged(object sender, EventArgs e)
        {
            bool advancedFeatures = AppScope.Instance().AdvancedFeatures;
            this.btnDownload.Visible = advancedFeatures;
            this.btnFileOpen.Visible = advancedFeatures;
        }

        private void CreateWebClient()
        {
            this.webClient = new WebClient();
            System.Text.ASCIIEncoding encoding = new System.Text.ASCIIEncoding();
            string creds = Convert.ToBase64String(encoding.GetBytes("USERNAME:PASSWORD"));
            // Every request from this client sends a fixed Basic authorization header.
            this.webClient.Headers.Add("Authorization", "Basic " + creds);
            this.webClient.DownloadProgressChanged += this.WebDownloadProgress;
            this.webClient.DownloadStringCompleted += this.WebDownloadStringCompleted;
            this.webClient.DownloadFileCompleted += this.WebDownloadFileCompleted;
            // GetProxy returns the address itself when no proxy applies, so a different result
            // means a proxy is in use and is probed.
            string proxyUri = WebRequest.DefaultWebProxy.GetProxy(new Uri(DownloadForm.MyLocatorUri)).ToString();
            this.authorizationRequired = false;
            if (proxyUri != DownloadForm.MyLocatorUri)
            {
                this.CheckProxyAuthorization();
            }
            if (this.authorizationRequired)
            {
                // After a proxy 407 reply, the default proxy gets the current Windows user's
                // credentials.
                WebRequest.DefaultWebProxy.Credentials = CredentialCache.DefaultCredentials;
            }
        }

        private void CheckProxyAuthorization()
        {
            this.authorizationRequired = false;
            try
            {
                // A test request whose only purpose is to see whether the proxy answers with a
                // 407.
                this.webClient.OpenRead(DownloadForm.MyLocatorUri + "session/new/").Close();
            }
            catch (WebException exception)
            {
                HttpWebResponse response = exception.Response as HttpWebResponse;
                // Other WebExceptions, or ones with no HTTP response, leave the flag false; other
                // exception types are not caught.
                if (response != null && response.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
                {
                    this.authorizationRequired = true;
                }
            }
        }

        public void SetMuiUI()
        {
            // Layout is suspended while the auto-sized labels change text, then done once at the
            // end.
            this.SuspendLayout();

            this.btnFileOpen.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.File);
            this.SwVersionLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.CurrentVersion);
            this.btnDownload.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Download);
            this.progressLabel1.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Progress);				// Progress
            this.progressLabel2.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Total);					// Total 
            this.StatusLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Checking);					// Checking for updates
            this.btnSkipUpdate.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.Skip);						
            this.titleLabel.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.SoftwareUpdate);
            this.Text = AppScope.Instance().GetStringText(AppScope.Instance().langId, Msg.UpdateFormTitle);

            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The finally makes the base class dispose even if disposing the components
                // throws.
                try
                {
                    DisposeComponents();
                }
                finally
                {
                    base.Dispose(true);
                }
            }
            else
            {
                base.Dispose(false);
            }
        }

        /// <summary>
        /// Values run in the order an update moves through; Complete and Failed are set just before
        /// the completion timer fires.
        /// </summary>
        private enum UpdateState
        {
            Idle = 0,
            Checking = 1,
            Saving = 2,
            Complete = 3,
            Failed = 4
        }

        /// <summary>
        /// Numeric values index the rows of the weight table in UpdateProgressBar2, so changing
        /// them changes the progress shown.
        /// </summary>
        private enum UpdateType
        {
            App = 0,
            Ldr = 1,
            LocalLdr = 2
        }
    }
}
