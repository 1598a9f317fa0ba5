using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    public class StartTests
    {
        private static ToolStripMenuItem Menu(Form form, string text)
        {
            return form.MainMenuStrip.Items.Cast<ToolStripMenuItem>().First(item => item.Text == text);
        }

        [Fact]
        public void MainWindowHostsEveryTab()
        {
            Form1 form = new Form1();
            TabControl tabs = form.Controls.OfType<TabControl>().Single();
            Assert.Equal(new[] { "Software Update", "Data Logs", "Hardware", "Value Added", "Frequencies",
                "Frequency Profile", "Menu Profile", "Startup Screen", "Engineering", "Info" },
                tabs.TabPages.Cast<TabPage>().Select(page => page.Text));
        }

        [Fact]
        public void FirstStartTakesTheLanguageOfLang()
        {
            AppScope scope = AppScope.Instance();
            MethodInfo fromConfig = typeof(AppScope).GetMethod("GetLangidFormConfig", BindingFlags.NonPublic | BindingFlags.Instance);
            string lang = Environment.GetEnvironmentVariable("LANG");
            Environment.SetEnvironmentVariable("LC_ALL", null);
            Environment.SetEnvironmentVariable("LC_MESSAGES", null);
            try
            {
                // No saved language: the user's language through AppScope's own mapping.
                Environment.SetEnvironmentVariable("LANG", "de_DE.UTF-8");
                fromConfig.Invoke(scope, new object[] { 0 });
                Assert.Equal(new[] { 1, 1031 }, new[] { scope.langIndex, scope.langId });
                Environment.SetEnvironmentVariable("LANG", "zh_TW.UTF-8");
                fromConfig.Invoke(scope, new object[] { 0 });
                Assert.Equal(new[] { 16, 2052 }, new[] { scope.langIndex, scope.langId });
                // A saved language wins over LANG.
                fromConfig.Invoke(scope, new object[] { 1036 });
                Assert.Equal(new[] { 3, 1036 }, new[] { scope.langIndex, scope.langId });
            }
            finally
            {
                Environment.SetEnvironmentVariable("LANG", lang);
                fromConfig.Invoke(scope, new object[] { 1033 });
            }
        }

        [Fact]
        public void AdvancedAndLanguageChoicesAreKept()
        {
            Form1 form = new Form1();
            form.Show();
            ToolStripMenuItem options = Menu(form, "Options");
            ToolStripMenuItem advanced = (ToolStripMenuItem)options.DropDownItems[0];
            Button fileButton = form.Controls.OfType<TabControl>().Single().TabPages[0].Controls[0]
                .Controls.OfType<Button>().First(button => button.Name == "btnFileOpen");
            bool wasChecked = advanced.Checked;
            try
            {
                advanced.PerformClick();
                Assert.Equal(!wasChecked, fileButton.Visible);
                ((ToolStripMenuItem)((ToolStripMenuItem)options.DropDownItems[1]).DropDownItems[1]).PerformClick();
                Settings.Instance().Save();
                Settings.Instance().Reload();
                Assert.Equal(!wasChecked, Settings.Instance().Form1AdvancedChecked);
                Assert.Equal(1031, Settings.Instance().DisplayLanguage);
                Assert.Equal(0, AppScope.Instance().langIndex);
            }
            finally
            {
                advanced.PerformClick();
                Settings.Instance().DisplayLanguage = 1033;
                form.Hide();
            }
        }

        [Fact]
        public void InfoTabShowsTheProgramVersion()
        {
            Version version = typeof(InfoForm).Assembly.GetName().Version;
            Assert.Equal(version, InfoForm.InfoFormInstance().AppVersion);
        }
    }
}
