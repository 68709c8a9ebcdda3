using System;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.UI
{
    /// <summary>
    /// Specifies dialog owner logic that can be used by non-GUI 
    /// component to show dialogs.
    /// </summary>
    /// <remarks>
    /// To avoid framework introduce some window manager and thereby 
    /// additional complexity, this design simplification is introduced.
    /// </remarks>
    public class ManagedWindow: IWin32Window
    {
        private IntPtr _handle;

        public IntPtr Handle
        {
            get { return _handle; }
        }
        public ManagedWindow(IntPtr handle)
        {
            // The handle is stored as given; this wrapper neither owns nor releases the window.
            _handle = handle;
        }
    }
}
