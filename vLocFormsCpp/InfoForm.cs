using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace vLocFormsCpp
{
    /// <summary>
    /// The Info tab: the program's name and version. The update check compares AppVersion with
    /// the server's version.
    /// </summary>
    public class InfoForm : BaseLib.TabBase
    {
        private static InfoForm infoForm;

        public static InfoForm InfoFormInstance()
        {
            if (infoForm == null)
                infoForm = new InfoForm();
            return infoForm;
        }

        private InfoForm()
        {
            Label label = new Label();
            label.AutoSize = true;
            label.Location = new Point(40, 40);
            label.Font = new Font(Font.FontFamily, 12F);
            label.Text = "MyLocator2\r\nVersion " + AppVersion.ToString();
            Controls.Add(label);
            Text = "Info";
        }

        public Version AppVersion
        {
            get { return Assembly.GetExecutingAssembly().GetName().Version; }
        }
    }
}
