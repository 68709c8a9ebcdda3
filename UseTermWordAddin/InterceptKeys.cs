using System;
using System.Windows.Forms;

namespace UseTermWordAddin
{
    /// <summary>
    /// Sees the keys pressed in the program's windows before they do, through WinForms' message
    /// filter: a key whose handler sets Handled goes no further.
    /// </summary>
    public static class InterceptKeys
    {
        private const int WM_KEYDOWN = 0x100;

        /// <summary>
        /// The window of the key being handled.
        /// </summary>
        private static Form keyWindow;

        public static event EventHandler<KeyPressedEventArgs> KeyPressed;

        static InterceptKeys()
        {
            Application.AddMessageFilter(new KeyFilter());
        }

        /// <summary>
        /// True unless a document window of Word has the keyboard: while a dialog or one of the
        /// add-in's own windows is active.
        /// </summary>
        public static bool AnyDialogActive()
        {
            var window = keyWindow ?? Form.ActiveForm;
            try
            {
                return window == null || window.Handle.ToInt32() != Globals.ThisAddIn.Application.ActiveWindow.Hwnd;
            }
            catch (Exception)
            {
                return true;
            }
        }

        private class KeyFilter : IMessageFilter
        {
            public bool PreFilterMessage(ref Message m)
            {
                if (m.Msg != WM_KEYDOWN || KeyPressed == null)
                    return false;
                var control = Control.FromHandle(m.HWnd);
                keyWindow = control == null ? null : control.FindForm();
                try
                {
                    var args = new KeyPressedEventArgs((Keys)m.WParam.ToInt32() & Keys.KeyCode);
                    KeyPressed(null, args);
                    return args.Handled;
                }
                finally
                {
                    keyWindow = null;
                }
            }
        }

        public class KeyPressedEventArgs : EventArgs
        {
            public KeyPressedEventArgs(Keys key)
            {
                Key = key;
            }

            public Keys Key { get; private set; }

            public bool Handled { get; set; }
        }
    }

    public static class KeyFunctions
    {
        /// <summary>
        /// Whether a modifier key is held now.
        /// </summary>
        public static bool IsKeyDown(Keys key)
        {
            switch (key)
            {
                case Keys.ControlKey:
                    return (Control.ModifierKeys & Keys.Control) != 0;
                case Keys.ShiftKey:
                    return (Control.ModifierKeys & Keys.Shift) != 0;
                default:
                    return (Control.ModifierKeys & key) != 0;
            }
        }
    }
}
