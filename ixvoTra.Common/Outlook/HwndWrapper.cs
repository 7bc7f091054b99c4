using System;
using System.Windows.Forms;

namespace ixvoTra.Common.Outlook
{
    /// <summary>
    /// Lets a window handle, such as Outlook's main window, own a form.
    /// </summary>
    public class HwndWrapper : IWin32Window
    {
        private IntPtr hWnd;

        public HwndWrapper(IntPtr Handle)
        {
            hWnd = Handle;
        }

        public IntPtr Handle
        {
            get { return hWnd; }
        }
    }
}
