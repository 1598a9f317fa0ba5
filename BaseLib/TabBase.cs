using System;
using System.Windows.Forms;

namespace BaseLib
{
    public delegate void LogMessageEventHandler(string message);

    /// <summary>
    /// A form hosted as one page of the main window. The main window hands it the locator's USB
    /// handle; -1 means no locator. Setting the handle tells the tab through OnPlugged or
    /// OnUnplugged.
    /// </summary>
    public class TabBase : Form
    {
        private nint usbHandle = -1;

        public byte[] dataArray;
        public bool Busy;
        public bool dataLoaded;

        public event LogMessageEventHandler LogMessage;

        public nint UsbHandle
        {
            get { return usbHandle; }
            set
            {
                usbHandle = value;
                if (value != -1)
                    OnPlugged();
                else
                    OnUnplugged();
            }
        }

        protected void raise_LogMessage(string message)
        {
            LogMessageEventHandler handler = LogMessage;
            if (handler != null)
                handler(message);
        }

        protected virtual void OnPlugged()
        {
        }

        protected virtual void OnUnplugged()
        {
        }
    }
}
