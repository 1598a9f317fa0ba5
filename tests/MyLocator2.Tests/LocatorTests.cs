using System;
using System.Collections.Generic;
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
            main.GetType().GetMethod("CheckLocator", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(main, null);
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
    }
}
