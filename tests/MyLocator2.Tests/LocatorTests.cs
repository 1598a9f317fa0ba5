using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    /// <summary>
    /// Transfers between the program and the locator stand-in (stubs/Locator.cs).
    /// </summary>
    public class LocatorTests : IDisposable
    {
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())).FullName;
        private readonly nint handle;
        private Form1 shown;

        public LocatorTests()
        {
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            File.WriteAllText(Path.Combine(folder, "pid"), "290");
            Environment.SetEnvironmentVariable("MYLOCATOR2_LOCATOR", folder);
            ushort pid;
            handle = Module1.HidFindLocator(out pid);
            AppScope.Instance().UsbLocator.Connect(pid);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MYLOCATOR2_LOCATOR", null);
            AppScope.Instance().UsbLocator.Disconnect();
            shown?.Hide();
        }

        private static void Until(Func<bool> done)
        {
            for (int i = 0; i < 20000 && !done(); ++i)
            {
                Application.DoEvents();
                Thread.Sleep(1);
            }
        }

        private static void Click(object form, string handler)
        {
            form.GetType().GetMethod(handler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, new object[] { null, EventArgs.Empty });
        }

        private static string Text(Control form, string name)
        {
            return form.Controls.Find(name, true)[0].Text;
        }

        private bool? Flash(LdrImage image, List<object> progress)
        {
            Downloader downloader = new Downloader();
            bool? result = null;
            downloader.UsbHandle = handle;
            downloader.ProgressChanged += (s, e) => progress.Add(e.UserState);
            downloader.RunWorkerCompleted += (s, e) => result = (bool)e.Result;
            downloader.Download(image);
            Until(() => result != null);
            return result;
        }

        private static LdrImage Image()
        {
            LdrImage image = new LdrImage();
            for (int i = 0; i < 100; ++i)
                image.MemoryImage[i] = (byte)i;
            image.Length = 100;
            image.LdrOk = true;
            return image;
        }

        [Fact]
        public void FlashingAnImageLeavesItInTheCodeArea()
        {
            List<object> progress = new List<object>();
            LdrImage image = Image();

            Assert.True(Flash(image, progress));
            Assert.Equal(image.MemoryImage.Take(128), File.ReadAllBytes(Path.Combine(folder, "Code.bin")));
            Assert.Equal(new object[] { 128, "Checking RAM CRC", "Programming Flash", "Checking Flash CRC" }, progress);
        }

        [Fact]
        public void AFailedRamCrcStopsBeforeFlashing()
        {
            File.WriteAllText(Path.Combine(folder, "corrupt"), "32\n");
            List<object> progress = new List<object>();

            Assert.False(Flash(Image(), progress));
            Assert.False(File.Exists(Path.Combine(folder, "Code.bin")));
            Assert.DoesNotContain("Programming Flash", progress);
        }

        [Fact]
        public void DataCaptureShowsTheLocatorsReadings()
        {
            File.WriteAllLines(Path.Combine(folder, "capture.csv"), new[] { "1.5,2.25", "3,4.5" });
            EngForm engForm = new EngForm();
            engForm.UsbHandle = handle;

            Click(engForm, "btnStart_Click");
            Until(() => !engForm.Busy);

            Assert.Equal("B: 3", Text(engForm, "labelBottom"));
            Assert.Equal("T: 4.5", Text(engForm, "labelTop"));
            Assert.True(engForm.Controls.Find("btnStart", true)[0].Enabled);

            // Recorded to a file, with decimal points in a language that writes a decimal comma.
            string file = Path.Combine(folder, "recorded.csv");
            ((SaveFileDialog)typeof(EngForm).GetField("saveFileDialog1", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(engForm)).FileName = file;
            DatalogTests.Accepting(() => Click(engForm, "btnStartCapture_Click"));
            DatalogTests.InGerman(() =>
            {
                Click(engForm, "btnStart_Click");
                Until(() => !engForm.Busy);
            });
            Click(engForm, "btnStopCapture_Click");
            Assert.Equal(new[] { "0,1.5,2.25", "1,3,4.5" }, File.ReadAllLines(file));
        }

        /// <summary>
        /// A DM locator arrives with two locate records around a deleted one and one DM record.
        /// </summary>
        private UploadForm PlugInWithLogs()
        {
            byte[] records = Enumerable.Repeat((byte)0xFF, 4 * 56).ToArray();
            Array.Clear(records, 0, 3 * 56);
            records[0] = records[2 * 56] = (byte)DatalogType.LOC_LOG;
            File.WriteAllBytes(Path.Combine(folder, "LocatorLogUpload.bin"), records);
            File.WriteAllBytes(Path.Combine(folder, "DmLogUpload.bin"), records.Skip(2 * 56).ToArray());
            UploadForm uploadForm = new UploadForm();
            DownloadPopup.Instance().UsbHandle = handle;
            uploadForm.UsbHandle = handle;
            return uploadForm;
        }

        [Fact]
        public void ArrivalCountsTheLocatorsLogs()
        {
            UploadForm uploadForm = PlugInWithLogs();

            Assert.Equal("2", Text(uploadForm, "textLocateLogCount"));
            Assert.Equal("1", Text(uploadForm, "textDmLogCount"));
            Assert.Equal("0", Text(uploadForm, "textAFrameLogCount"));
        }

        [Fact]
        public void EraseEmptiesTheLogOnTheLocatorAndInTheTab()
        {
            UploadForm uploadForm = PlugInWithLogs();
            System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 200 };
            answer.Tick += (s, e) =>
            {
                foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
                    foreach (Button button in form.Controls.OfType<Button>().Where(b => b.Text == "OK"))
                        button.PerformClick();
            };
            answer.Start();

            Click(uploadForm, "btnLocateLogErase_Click");
            answer.Stop();

            Assert.Equal(0, new FileInfo(Path.Combine(folder, "LocatorLogUpload.bin")).Length);
            Assert.Equal("0", Text(uploadForm, "textLocateLogCount"));
            Assert.Equal("1", Text(uploadForm, "textDmLogCount"));
        }
        private static Form1 StartedWithTheLocator()
        {
            Form1 main = new Form1();
            CheckLocator(main);
            return main;
        }

        private static void CheckLocator(Form1 main)
        {
            main.GetType().GetMethod("CheckLocator", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
        }

        /// <summary>
        /// A click on a check box, as Mono's grid handles one.
        /// </summary>
        private static void Click(DataGridView grid, string column, int row)
        {
            grid.CurrentCell = grid[column, row];
            typeof(DataGridView).GetMethod("OnCellContentClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.CurrentCell.ColumnIndex, row) });
        }

        /// <summary>
        /// The locator holds four frequencies: 33000 on the menu and the f-key, 512 and 1 on the
        /// menu, 8192 off it; the program uploads them.
        /// </summary>
        private Form1 UploadedFrequencies()
        {
            uint[,] items = { { 33000, 0xFFFFFFFF }, { 512, 0xFFFFFFFE }, { 1, 0xFFFFFFFE }, { 8192, 0x7FFFFFFE } };
            File.WriteAllBytes(Path.Combine(folder, "FrequencyTable.bin"), Enumerable.Range(0, 4)
                .SelectMany(i => BitConverter.GetBytes(items[i, 0]).Concat(BitConverter.GetBytes(items[i, 1])).Concat(new byte[24])).ToArray());
            Form1 main = StartedWithTheLocator();
            // Mono's grid moves between rows only in a shown window.
            (shown = main).Show();
            LocatorMenu(main, 1).PerformClick();
            return main;
        }

        private static ToolStripItem LocatorMenu(Form1 main, int item)
        {
            return ((ToolStripMenuItem)main.MainMenuStrip.Items[1]).DropDownItems[item];
        }

        [Fact]
        public void ConfigurationGoesToTheLocatorAndComesBack()
        {
            Form1 main = StartedWithTheLocator();
            BaseLib.AttributeValueDGV grid = main.Controls.Find("dataGridView1", true).OfType<BaseLib.AttributeValueDGV>().First();
            grid.Rows[2].Cells[1].Value = "Rev 5";
            LocatorMenu(main, 0).PerformClick();

            // Each area holds its tab's packed bytes, less the trailing erased ones.
            BaseLib.CfgTabBase[] tabs = (BaseLib.CfgTabBase[])typeof(Form1).GetField("cfgTabs", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            DOWNLOAD_TARGET[] targets = (DOWNLOAD_TARGET[])typeof(Form1).GetField("cfgTargets", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(main);
            for (int i = 0; i < tabs.Length; ++i)
            {
                byte[] area = File.ReadAllBytes(Path.Combine(folder, targets[i] + ".bin"));
                Assert.Equal(tabs[i].dataArray.Take(area.Length), area);
                Assert.All(tabs[i].dataArray.Skip(area.Length), b => Assert.Equal(0xFF, b));
            }
            Assert.Equal(2, File.ReadAllBytes(Path.Combine(folder, "HardwareConfig.bin"))[2]);

            main = StartedWithTheLocator();
            grid = main.Controls.Find("dataGridView1", true).OfType<BaseLib.AttributeValueDGV>().First();
            Assert.Null(grid.Rows[2].Cells[1].Value);
            LocatorMenu(main, 1).PerformClick();
            Assert.Equal("Rev 5", grid.Rows[2].Cells[1].Value);
        }
    

        [Fact]
        public void FrequencyFlagsGoFromTheLocatorThroughTheGridAndBack()
        {
            DataGridView grid = ConfigTests.Find<DataGridView>(ConfigTests.Find<FrequencyForm>(UploadedFrequencies()));
            Func<string, bool[]> flags = column => grid.Rows.Cast<DataGridViewRow>().Where(row => !row.IsNewRow)
                .Select(row => Equals(row.Cells[column].Value, true)).ToArray();
            Assert.Equal(new[] { true, true, true, false }, flags("Enabled"));
            Assert.Equal(new[] { true, false, false, false }, flags("Selected"));

            Click(grid, "Enabled", 0);
            Click(grid, "Enabled", 3);
            Assert.Equal(new[] { false, true, true, true }, flags("Enabled"));
            FrequencyForm form = (FrequencyForm)grid.FindForm();
            form.PackData();
            Assert.Equal(new[] { 0x7FFFFFFFu, 0xFFFFFFFEu }, new[] { BitConverter.ToUInt32(form.dataArray, 4), BitConverter.ToUInt32(form.dataArray, 100) });
        }

        [Fact]
        public void AnEditInAGridMarksTheFileAndARefusedOneChangesNothing()
        {
            Form1 main = UploadedFrequencies();
            AppScope.Instance().FileDirty = false;
            DataGridView profile = ConfigTests.Find<DataGridView>(ConfigTests.Find<ProfileForm2>(main));
            Assert.Equal(3, profile.Columns.Cast<DataGridViewColumn>().Count(column => column.Visible));
            Assert.EndsWith("Untitled", main.Text);

            // 33000 leaves the menu, and with it the f-key; the f-key alone is refused off the menu.
            Click(profile, "Enabled", 0);
            Assert.EndsWith("Untitled *", main.Text);
            Click(profile, "Selected", 0);
            Assert.Equal(false, profile["Selected", 0].EditedFormattedValue);
            DataRowView row = (DataRowView)profile.Rows[0].DataBoundItem;
            Assert.Equal(new object[] { false, false }, new[] { row["UserEnabled"], row["UserSelected"] });
        }

        [Fact]
        public void ALocatorsFirmwareCheckWaitsForTheProgramsCheck()
        {
            // A port that nothing listens on: each check fails at once.
            string original = Settings.Instance().UpdateServerUri;
            Settings.Instance().UpdateServerUri = "http://127.0.0.1:" + UpdateTests.FreePort() + "/";
            AppScope scope = AppScope.Instance();
            try
            {
                Form1 main = StartedWithTheLocator();
                Control title = main.Controls.Find("titleLabel", true)[0];
                DownloadForm download = (DownloadForm)title.FindForm();
                Assert.Equal(scope.GetStringText(scope.langId, Msg.SoftwareUpdate), title.Text);
                Until(() => !download.Busy);
                CheckLocator(main);
                Assert.Equal(scope.GetStringText(scope.langId, Msg.USBLocator), title.Text);
                Until(() => !download.Busy);
            }
            finally
            {
                Settings.Instance().UpdateServerUri = original;
            }
        }
    }
}
