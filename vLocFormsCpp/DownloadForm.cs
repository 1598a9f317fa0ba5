using System;
using System.ComponentModel;

namespace vLocFormsCpp
{
    public partial class DownloadForm
    {
        private void DownloadProgress(object sender, ProgressChangedEventArgs e)
        {
            throw new NotImplementedException();
        }

        private void DownloadComplete(object sender, RunWorkerCompletedEventArgs e)
        {
            throw new NotImplementedException();
        }
    }
}
