using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;
using vLocFormsCpp;

namespace MyLocator2.Tests
{
    public class StartupTests
    {
        // RGB565 pixel (x, y) of the packed screen.
        private static int Pixel(StartupForm form, int x, int y)
        {
            int i = (y * 320 + x) * 2;
            return form.dataArray[i] | form.dataArray[i + 1] << 8;
        }

        [Fact]
        public void UnpackedScreenPacksToTheSameBytesAndClearEmptiesIt()
        {
            StartupForm form = new StartupForm();
            byte[] screen = new byte[0x30000];
            for (int i = 0; i < 0x25800; i += 2)
                BitConverter.GetBytes((ushort)(i * 7)).CopyTo(screen, i);
            screen.CopyTo(form.dataArray, 0);
            form.UnpackData();
            form.ClearData();
            form.PackData();
            Assert.Equal(screen.Take(0x25800), form.dataArray.Take(0x25800));

            typeof(StartupForm).GetMethod("btnClear_Click", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(form, new object[] { null, EventArgs.Empty });
            form.PackData();
            Assert.All(form.dataArray, b => Assert.Equal(0xFF, b));
        }

        [Fact]
        public void PictureIsScaledOrCentredAndTextCentredOverIt()
        {
            StartupForm form = new StartupForm();
            Bitmap picture = new Bitmap(400, 300);
            using (Graphics g = Graphics.FromImage(picture))
            {
                g.FillRectangle(Brushes.Red, 0, 0, 200, 300);
                g.FillRectangle(Brushes.Blue, 200, 0, 200, 300);
                g.FillRectangle(Brushes.Lime, 0, 0, 40, 300);
            }
            ((PictureBox)form.Controls["pictureBox1"]).Image = picture;
            RichTextBox box = (RichTextBox)form.Controls["richTextBox1"];
            box.SelectionFont = new Font(FontFamily.GenericSerif, 24, FontStyle.Bold);
            box.SelectedText = "Hello\nlocator";
            form.PackData();
            Assert.Equal(0x07E0, Pixel(form, 0, 0));
            Assert.Equal(0x001F, Pixel(form, 319, 0));

            ((CheckBox)form.Controls["checkBoxZoom"]).Checked = false;
            ((CheckBox)form.Controls["checkBoxCenter"]).Checked = true;
            form.PackData();
            Assert.Equal(0xF800, Pixel(form, 0, 0));
            Assert.Equal(0x001F, Pixel(form, 319, 0));
            Assert.Equal(0xF800, Pixel(form, 159, 239));
            Assert.Equal(0x001F, Pixel(form, 160, 239));

            // The box fits two lines, centred; the black text lies in it, centred across.
            Assert.InRange(box.Height, 60, 100);
            Assert.Equal((240 - box.Height) / 2, box.Top);
            var text = (from y in Enumerable.Range(0, 240) from x in Enumerable.Range(0, 320)
                        where Pixel(form, x, y) == 0 select new Point(x, y)).ToList();
            Assert.InRange(text.Min(p => p.Y), box.Top, box.Bottom);
            Assert.InRange(text.Max(p => p.Y), box.Top, box.Bottom);
            Assert.InRange(text.Min(p => p.X) + text.Max(p => p.X), 310, 330);
        }
    }
}
