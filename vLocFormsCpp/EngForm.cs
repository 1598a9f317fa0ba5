/*
 * When a data capture run ends, clears Busy and refreshes the Start button.
 */
using System;
using System.ComponentModel;

namespace vLocFormsCpp
{
	public partial class EngForm
	{
		private void DataCaptureComplete(object sender, RunWorkerCompletedEventArgs e)
		{
			Busy = false;
			UpdateStartButton();
		}
	}
}
