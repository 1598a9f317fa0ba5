using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace vLocFormsCpp
{
    /// <summary>
    /// A window that shows a log's positions and path, scaled to fit with north up.
    /// </summary>
    public class MapPreviewForm : Form
    {
        private const int Border = 20;
        private List<DatalogRecord> positions;

        public void GenerateMap(List<DatalogRecord> records)
        {
            // A record without a GPS fix has no position to show.
            positions = records.Where(record => record.GpsValid).ToList();
        }

        public void ShowMapPreview()
        {
            Text = "Map Preview";
            ClientSize = new Size(640, 480);
            BackColor = Color.White;
            ResizeRedraw = true;
            Show();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (positions.Count == 0)
                return;
            double west = positions.Min(r => r.Longitude.Value), east = positions.Max(r => r.Longitude.Value);
            double south = positions.Min(r => r.Latitude.Value), north = positions.Max(r => r.Latitude.Value);
            // One scale for both axes, so the path keeps its shape; a single point sits in the middle.
            double scale = Math.Min((ClientSize.Width - 2 * Border) / Math.Max(east - west, 1e-9),
                                    (ClientSize.Height - 2 * Border) / Math.Max(north - south, 1e-9));
            PointF[] points = positions.Select(r => new PointF(
                (float)(ClientSize.Width / 2 + (r.Longitude.Value - (west + east) / 2) * scale),
                (float)(ClientSize.Height / 2 - (r.Latitude.Value - (south + north) / 2) * scale))).ToArray();
            if (points.Length > 1)
                e.Graphics.DrawLines(Pens.Blue, points);
            foreach (PointF point in points)
                e.Graphics.FillEllipse(Brushes.Red, point.X - 4, point.Y - 4, 8, 8);
        }
    }
}
