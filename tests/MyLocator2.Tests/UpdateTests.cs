using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    public class UpdateTests
    {
        static LdrImage Read(string ldr)
        {
            LdrImage image = new LdrImage();
            image.ReadFromStream(new StreamReader(new MemoryStream(Encoding.ASCII.GetBytes(ldr))));
            return image;
        }

        [Fact]
        public void LdrImageReadsIntelHexAndRefusesBadFiles()
        {
            // Extended linear address 0x0001, then 2 bytes at 0x0010: they land at 0x10010.
            LdrImage image = Read(":020000040001F9\r\n:02001000ABCD76\r\n:00000001FF\r\n");
            Assert.True(image.LdrOk);
            Assert.Equal(3, image.RecordCount);
            Assert.Equal(0x10012, image.Length);
            Assert.Equal(new byte[] { 0xFF, 0xAB, 0xCD }, new ArraySegment<byte>(image.MemoryImage, 0x1000F, 3));

            // A bad checksum, a record of the wrong length, a line that is no record, no EOF record.
            foreach (string bad in new[] { ":02001000ABCD77\n:00000001FF\n", ":02001000ABCD\n:00000001FF\n",
                                           "02001000ABCD76\n:00000001FF\n", ":02001000ABCD76\n" })
            {
                image = Read(bad);
                Assert.False(image.LdrOk);
                Assert.True(image.Error);
            }
        }

        static string Check(string uri)
        {
            Settings.Instance().UpdateServerUri = uri;
            DownloadForm form = new DownloadForm();
            bool ended = false;
            form.LogMessage += message => ended |= message == "Server update ended";
            for (int i = 0; i < 200 && !ended; i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return form.Controls["StatusLabel"].Text;
        }

        [Fact]
        public void UpdateCheckReportsEachOutcomeFromTheServer()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(Path.Combine(dir, "newer"));
            string doc = "<documents><document><name>MyLocator2-Setup</name><version-label>{0}</version-label>" +
                "<download-name>MyLocator2-Setup.zip</download-name><id>1</id><category-id>6</category-id><file-size>1</file-size></document></documents>";
            File.WriteAllText(Path.Combine(dir, "documents.xml"), string.Format(doc, InfoForm.InfoFormInstance().AppVersion));
            File.WriteAllText(Path.Combine(dir, "newer", "documents.xml"), string.Format(doc, "9.0"));
            int port = FreePort();
            Process server = Process.Start(new ProcessStartInfo("python3", "-m http.server " + port + " -b 127.0.0.1 -d " + dir) { UseShellExecute = false });
            string uri = "http://127.0.0.1:" + port + "/";
            string original = Settings.Instance().UpdateServerUri;
            AppScope scope = AppScope.Instance();
            try
            {
                for (int i = 0; i < 100 && !Connects(port); i++)
                    Thread.Sleep(100);
                Assert.Equal(scope.GetStringText(scope.langId, Msg.NoUpdateAvailable), Check(uri));

                // A newer version asks before it downloads; Cancel (closing the question) cancels.
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 200, Enabled = true };
                closer.Tick += (s, e) => { foreach (Form f in Application.OpenForms) if (f.Modal) { f.DialogResult = DialogResult.Cancel; break; } };
                Assert.Equal(scope.GetStringText(scope.langId, Msg.UpdateCancelled), Check(uri + "newer/"));
                closer.Dispose();

                server.Kill();
                server.WaitForExit();
                Assert.Equal(scope.GetStringText(scope.langId, Msg.UpdateServerInfoFailed), Check(uri));
            }
            finally
            {
                if (!server.HasExited)
                    server.Kill();
                Settings.Instance().UpdateServerUri = original;
                Directory.Delete(dir, true);
            }
        }

        /// <summary>
        /// A port on this machine that nothing listens on.
        /// </summary>
        internal static int FreePort()
        {
            TcpListener free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();
            return port;
        }

        static bool Connects(int port)
        {
            try
            {
                new TcpClient("127.0.0.1", port).Close();
                return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }
    }
}
