/*
 * Embeds every tab form in one window, wires the File, Locator and Options menus, and polls each
 * second for the locator. The USB handle found by CheckLocator goes to the popup and to every tab,
 * and it enables the Locator menu. Configuration transfers, file reads and file writes all go
 * through cfgTabs: PackData fills each tab's dataArray before it is sent or saved, and UnpackData
 * shows it after it is received or read. AppScope's FileDirty drives the title star and the save
 * prompt before New, Open and closing.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using BaseLib;

namespace vLocFormsCpp
{
    /// <summary>
    /// The main window: every tab form as a page, the tabs' log lines below them, the
    /// configuration file, the transfers of the configuration tabs and the locator's arrival.
    /// A configuration file holds CfgLocator as an Int32, then each configuration tab's dataArray
    /// as an Int32 length and its bytes, in the order of cfgTabs.
    /// </summary>
    public class Form1 : Form
    {
        private DownloadForm downloadForm = new DownloadForm();
        private UploadForm uploadForm = new UploadForm();
        private HardwareForm hardwareForm = new HardwareForm();
        private ValueAddedForm valueAddedForm = new ValueAddedForm();
        private FrequencyForm frequencyForm = new FrequencyForm();
        private ProfileForm2 profileForm2 = new ProfileForm2();
        private ProfileForm profileForm = new ProfileForm();
        private StartupForm startupForm = new StartupForm();
        private EngForm engForm = new EngForm();

        /// <summary>
        /// FileOpen relies on DownloadForm and UploadForm being pages 0 and 1, in the order the
        /// constructor builds tabs.
        /// </summary>
        private TabBase[] tabs;
        private CfgTabBase[] cfgTabs;
        /// <summary>
        /// Matched by index with cfgTabs: entry i is the area that cfgTabs[i].dataArray is sent to
        /// or read from, so both arrays must keep the same order and length.
        /// </summary>
        private DOWNLOAD_TARGET[] cfgTargets = {
            DOWNLOAD_TARGET.HardwareConfig, DOWNLOAD_TARGET.SoftwareConfig, DOWNLOAD_TARGET.FrequencyTable,
            DOWNLOAD_TARGET.FrequencyProfile, DOWNLOAD_TARGET.MenuProfile, DOWNLOAD_TARGET.SplashScreen
        };

        private TabControl tabControl = new TabControl();
        private ListBox logList = new ListBox();
        private ToolStripMenuItem advancedItem = new ToolStripMenuItem("Advanced");
        private ToolStripMenuItem downloadItem = new ToolStripMenuItem("Download to Locator");
        private ToolStripMenuItem uploadItem = new ToolStripMenuItem("Upload from Locator");
        private Timer locatorTimer = new Timer();
        private SaveFileDialog saveFileDialog = new SaveFileDialog();
        private OpenFileDialog openFileDialog = new OpenFileDialog();
        private string fileName;
        /// <summary>
        /// -1 stands for no locator; CheckLocator compares each poll's result against this value to
        /// notice a change.
        /// </summary>
        private nint usbHandle = -1;
        /// <summary>
        /// Set when a locator arrives that supports web update, and held until DownloadForm is free
        /// to start its firmware check.
        /// </summary>
        private bool ldrCheckPending;

        public Form1()
        {
            AppScope scope = AppScope.Instance();
            tabs = new TabBase[] { downloadForm, uploadForm, hardwareForm, valueAddedForm, frequencyForm,
                profileForm2, profileForm, startupForm, engForm, InfoForm.InfoFormInstance() };
            cfgTabs = new CfgTabBase[] { hardwareForm, valueAddedForm, frequencyForm, profileForm2, profileForm, startupForm };
            // The profile tab gets the same DataTable instance as the frequency tab, so rows
            // edited there are the ones it sees.
            profileForm2.frequencyTable = frequencyForm.frequencyTable;

            tabControl.Dock = DockStyle.Fill;
            foreach (TabBase tab in tabs)
            {
                TabPage page = new TabPage(tab.Text);
                // A Form can be placed inside another control only when it is not top-level.
                tab.TopLevel = false;
                tab.FormBorderStyle = FormBorderStyle.None;
                tab.Dock = DockStyle.Fill;
                tab.Visible = true;
                page.Controls.Add(tab);
                tabControl.TabPages.Add(page);
                tab.LogMessage += Log;
            }
            logList.Dock = DockStyle.Bottom;
            logList.Height = 80;

            MenuStrip menu = new MenuStrip();
            ToolStripMenuItem fileMenu = new ToolStripMenuItem("File");
            fileMenu.DropDownItems.Add("New", null, (s, e) => FileNew());
            fileMenu.DropDownItems.Add("Open...", null, (s, e) => FileOpen());
            fileMenu.DropDownItems.Add("Save", null, (s, e) => FileSave(fileName));
            fileMenu.DropDownItems.Add("Save As...", null, (s, e) => FileSave(null));
            fileMenu.DropDownItems.Add("Exit", null, (s, e) => Close());
            ToolStripMenuItem locatorMenu = new ToolStripMenuItem("Locator");
            downloadItem.Click += (s, e) => TransferConfiguration(DOWNLOAD_DIRECTION.Down);
            uploadItem.Click += (s, e) => TransferConfiguration(DOWNLOAD_DIRECTION.Up);
            locatorMenu.DropDownItems.Add(downloadItem);
            locatorMenu.DropDownItems.Add(uploadItem);
            ToolStripMenuItem optionsMenu = new ToolStripMenuItem("Options");
            advancedItem.CheckOnClick = true;
            // The saved setting is applied before the CheckedChanged handler is attached, so
            // restoring it does not write it back.
            advancedItem.Checked = Settings.Instance().Form1AdvancedChecked;
            scope.AdvancedFeatures = advancedItem.Checked;
            advancedItem.CheckedChanged += AdvancedChanged;
            optionsMenu.DropDownItems.Add(advancedItem);
            ToolStripMenuItem languageMenu = new ToolStripMenuItem("Language");
            for (int i = 0; i < 25; ++i)
            {
                // Each item is labelled from the current language's row of languageOptions and
                // keeps its index in Tag, which LanguageClick reads.
                ToolStripMenuItem item = new ToolStripMenuItem(FrequencyForm.languageOptions[scope.langIndex][i]);
                item.Checked = i == scope.langIndex;
                item.Tag = i;
                item.Click += LanguageClick;
                languageMenu.DropDownItems.Add(item);
            }
            optionsMenu.DropDownItems.Add(languageMenu);
            menu.Items.AddRange(new ToolStripItem[] { fileMenu, locatorMenu, optionsMenu });

            // The Fill control is added first so that it takes the space left after the menu and
            // the log list are docked.
            Controls.Add(tabControl);
            Controls.Add(logList);
            Controls.Add(menu);
            MainMenuStrip = menu;
            ClientSize = new System.Drawing.Size(900, 600);

            saveFileDialog.Filter = openFileDialog.Filter = "Configuration Files (*.cfg)|*.cfg";
            scope.FileDirtyChanged += (s, e) => UpdateTitle();
            UpdateTitle();
            UpdateLocatorMenu();

            // The timer is started and stopped by OnVisibleChanged, not here.
            locatorTimer.Interval = 1000;
            locatorTimer.Tick += (s, e) => CheckLocator();
        }

        /// <summary>
        /// The locator is looked for while the window is shown.
        /// </summary>
        protected override void OnVisibleChanged(EventArgs e)
        {
            locatorTimer.Enabled = Visible;
            base.OnVisibleChanged(e);
        }

        private void Log(string message)
        {
            logList.Items.Add(message);
            // Scrolls so that the newest line stays in view.
            logList.TopIndex = logList.Items.Count - 1;
        }

        private void UpdateTitle()
        {
            Text = "MyLocator2 - " + (fileName == null ? "Untitled" : Path.GetFileName(fileName))
                + (AppScope.Instance().FileDirty ? " *" : "");
        }

        private void UpdateLocatorMenu()
        {
            downloadItem.Enabled = uploadItem.Enabled = usbHandle != -1;
        }

        /// <summary>
        /// Notices the locator arriving or leaving and tells every tab.
        /// </summary>
        private void CheckLocator()
        {
            ushort pid;
            nint handle = Module1.HidFindLocator(out pid);
            // Nothing below this runs while the same handle keeps being found; only an arrival, a
            // departure or a new handle triggers it.
            if (handle != usbHandle)
            {
                usbHandle = handle;
                Locator locator = AppScope.Instance().UsbLocator;
                if (handle != -1)
                {
                    // Connect runs before Name and SupportsWebUpdate are read below.
                    locator.Connect(pid);
                    Log("Locator connected: " + locator.Name);
                }
                else
                {
                    locator.Disconnect();
                    Log("Locator disconnected");
                }
                UpdateLocatorMenu();
                // Every later popup transfer and tab action uses the new handle, or -1 after the
                // locator leaves.
                DownloadPopup.Instance().UsbHandle = handle;
                foreach (TabBase tab in tabs)
                    tab.UsbHandle = handle;
                ldrCheckPending = handle != -1 && locator.SupportsWebUpdate;
            }
            // The locator's firmware check waits while DownloadForm is busy with another check or
            // download, and is dropped when the locator leaves meanwhile.
            if (ldrCheckPending && !downloadForm.Busy)
            {
                // Cleared before the start call so the check runs once per arrival rather than on
                // every later tick.
                ldrCheckPending = false;
                downloadForm.WebLdrUpdateStart();
            }
        }

        private void TransferConfiguration(DOWNLOAD_DIRECTION direction)
        {
            DownloadPopup popup = DownloadPopup.Instance();
            // Areas go one at a time, each in its own modal popup; if the third of six fails, two
            // are logged complete, the failure is logged, and the last three are not attempted.
            for (int i = 0; i < cfgTabs.Length; ++i)
            {
                if (direction == DOWNLOAD_DIRECTION.Down)
                {
                    // Packing first makes the download send what the page shows, not an older
                    // dataArray.
                    cfgTabs[i].PackData();
                    popup.Download(cfgTabs[i].dataArray, cfgTargets[i]);
                }
                else
                {
                    // The upload fills dataArray in place, so the array the popup holds must be
                    // the tab's own.
                    popup.Upload(cfgTabs[i].dataArray, cfgTargets[i]);
                }
                if (popup.ShowDialog(this) != DialogResult.OK)
                {
                    // popup.Text is the title Arm built, such as "Upload FrequencyTable".
                    Log(popup.Text + " failed");
                    return;
                }
                if (direction == DOWNLOAD_DIRECTION.Up)
                    cfgTabs[i].UnpackData();
                Log(popup.Text + " complete");
            }
        }

        /// <summary>
        /// Asks whether unsaved changes are to be saved; false when the user cancels.
        /// </summary>
        private bool ChangesHandled()
        {
            if (!AppScope.Instance().FileDirty)
                return true;
            DialogResult answer = MessageBox.Show("Save the changes to the configuration?", Text,
                MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
            // Yes returns what FileSave returns, so cancelling Save As for an untitled file counts
            // as a cancel here too.
            if (answer == DialogResult.Yes)
                return FileSave(fileName);
            // No discards the changes and goes on; Cancel stops the caller.
            return answer == DialogResult.No;
        }

        private void FileNew()
        {
            if (!ChangesHandled())
                return;
            // Each configuration tab is cleared, and the null fileName makes the title show
            // "Untitled".
            foreach (CfgTabBase tab in cfgTabs)
                tab.ClearPage();
            fileName = null;
            AppScope.Instance().FileDirty = false;
            UpdateTitle();
        }

        private void FileOpen()
        {
            // On the download and upload pages, Open goes to that page's own file handling,
            // without the configuration save prompt.
            if (tabControl.SelectedIndex == 0)
            {
                downloadForm.FileOpen();
                return;
            }
            if (tabControl.SelectedIndex == 1)
            {
                uploadForm.FileOpen();
                return;
            }
            if (!ChangesHandled() || openFileDialog.ShowDialog() != DialogResult.OK)
                return;
            OpenConfiguration(openFileDialog.FileName);
        }

        /// <summary>
        /// A file that is not laid out as SaveConfiguration writes it, each tab's data at its
        /// length, is refused with a message and changes nothing.
        /// </summary>
        public void OpenConfiguration(string path)
        {
            LocatorType locatorType;
            // Each tab's bytes are collected here and copied in only after the whole file has been
            // read.
            byte[][] data = new byte[cfgTabs.Length][];
            try
            {
                using (BinaryReader reader = new BinaryReader(File.OpenRead(path)))
                {
                    locatorType = (LocatorType)reader.ReadInt32();
                    for (int i = 0; i < cfgTabs.Length; ++i)
                    {
                        // The expected length comes from the tab's current dataArray: a tab of
                        // 4096 bytes needs the Int32 4096 followed by 4096 bytes.
                        int length = cfgTabs[i].dataArray.Length;
                        // ReadInt32 throws at end of file, while ReadBytes returns fewer bytes
                        // instead, so a short read is caught by comparing lengths.
                        if (reader.ReadInt32() != length || (data[i] = reader.ReadBytes(length)).Length != length)
                            throw new InvalidDataException();
                    }
                }
            }
            catch (Exception e) when (e is EndOfStreamException || e is InvalidDataException)
            {
                MessageBox.Show(Path.GetFileName(path) + " is not a configuration file.", Text,
                    MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            AppScope.Instance().CfgLocator.Value = locatorType;
            for (int i = 0; i < cfgTabs.Length; ++i)
            {
                // CopyTo keeps each tab's existing array, which the popup transfers, then
                // UnpackData shows the new contents.
                data[i].CopyTo(cfgTabs[i].dataArray, 0);
                cfgTabs[i].UnpackData();
            }
            fileName = path;
            AppScope.Instance().FileDirty = false;
            UpdateTitle();
        }

        private bool FileSave(string path)
        {
            // A null path means Save As, and so does Save while fileName is still null after New.
            if (path == null)
            {
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return false;
                path = saveFileDialog.FileName;
            }
            // Exceptions from writing are not caught here, so true means the write finished.
            SaveConfiguration(path);
            return true;
        }

        public void SaveConfiguration(string path)
        {
            // File.Create replaces any existing file at the path.
            using (BinaryWriter writer = new BinaryWriter(File.Create(path)))
            {
                writer.Write((int)AppScope.Instance().CfgLocator.Value);
                foreach (CfgTabBase tab in cfgTabs)
                {
                    // Packing before writing stores what the pages show, in the same order that
                    // OpenConfiguration reads back.
                    tab.PackData();
                    writer.Write(tab.dataArray.Length);
                    writer.Write(tab.dataArray);
                }
            }
            // The saved path becomes the current file, so a later Save writes there without
            // asking.
            fileName = path;
            AppScope.Instance().FileDirty = false;
            UpdateTitle();
        }

        private void AdvancedChanged(object sender, EventArgs e)
        {
            // Applied to AppScope at once and stored in Settings, which are written when the
            // window closes.
            AppScope.Instance().AdvancedFeatures = advancedItem.Checked;
            Settings.Instance().Form1AdvancedChecked = advancedItem.Checked;
        }

        /// <summary>
        /// Keeps the chosen display language; it is in effect at the next start.
        /// </summary>
        private void LanguageClick(object sender, EventArgs e)
        {
            ToolStripMenuItem chosen = (ToolStripMenuItem)sender;
            // OwnerItem is the Language menu, so all of its items are unchecked except the one
            // clicked.
            foreach (ToolStripMenuItem item in ((ToolStripMenuItem)chosen.OwnerItem).DropDownItems)
                item.Checked = item == chosen;
            // The Tag index is turned into a language id before it is stored.
            Settings.Instance().DisplayLanguage = AppScope.Instance().LangIndexToLangId((int)chosen.Tag);
            Log("The display language changes at the next start.");
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Closing is cancelled when the user cancels the prompt or the Save As dialog.
            if (!ChangesHandled())
                e.Cancel = true;
            base.OnFormClosing(e);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Saves the settings that were changed during the session, including the Advanced and
            // language choices.
            Settings.Instance().Save();
            base.OnFormClosed(e);
        }
    }
}
