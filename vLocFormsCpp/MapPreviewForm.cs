using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace vLocFormsCpp
{
    /// <summary>
    /// A window that shows a log's positions and path.
    /// </summary>
    public class MapPreviewForm : Form
    {
        public void GenerateMap(List<DatalogRecord> records)
        {
            throw new NotImplementedException();
        }

        public void ShowMapPreview()
        {
            throw new NotImplementedException();
        }
    }
}
