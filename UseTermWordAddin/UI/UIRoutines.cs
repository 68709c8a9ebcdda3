/*
 * Extension helpers that find the native handle of Word's active document window.
 * GetActiveDocWindowHwnd first asks Word's ActiveWindow for its Hwnd; if that read throws once, a
 * static flag makes every later call skip it. The fallback enumerates the windows of each thread
 * in the current process and picks one whose title contains the active document's title and ends
 * with " Word".
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using Microsoft.Office.Interop.Word;
using NLog;


namespace UseTermWordAddin.UI
{
    public static class UIRoutines
    {
        private static Logger logger = LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Set after the first failed Hwnd read and never cleared, so the fallback search is used
        /// for the rest of the process.
        /// </summary>
        private static bool ActiveWindow_Hwnd_IsAbsent = false;

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowText(IntPtr hWnd, StringBuilder strText, int maxCount);

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int GetWindowTextLength(IntPtr hWnd);

        [DllImport("user32.dll")]
        private static extern bool EnumThreadWindows(int dwThreadId, EnumThreadDelegate lpfn, IntPtr lParam);

        private delegate bool EnumThreadDelegate(IntPtr hWnd, IntPtr lParam);


        /// <summary>
        /// Returns Document.Name without its extension, e.g. "Report.docx" gives "Report"; the
        /// fallback search matches window titles against this.
        /// </summary>
        public static string GetTitle(this Document document)
        {
            return System.IO.Path.GetFileNameWithoutExtension(document.Name);
        }


        /// <summary>
        /// Trick has been taken from <a href="http://social.msdn.microsoft.com/Forums/vstudio/en-US/8ed77d4e-9e95-4606-9f40-53913132c32d/obtaining-idirectdocumentwindow?forum=worddev"/>.
        /// If there are several windows open with the very same file (due to some weird circumstances) it will randomly select any.
        /// </summary>
        public static int GetActiveDocWindowHwnd(this Microsoft.Office.Interop.Word.Application application)
        {
            // Returns 0, the value used here for no window, when Word has no active window.
            if (application.ActiveWindow == null)
                return 0;

            if (!ActiveWindow_Hwnd_IsAbsent)
            {
                try
                {
                    return application.ActiveWindow.Hwnd;
                }
                catch
                {
                    ActiveWindow_Hwnd_IsAbsent = true;
                }
            }

            try
            {
                string title = application.ActiveDocument.GetTitle();
                return FindWindow(s => s.Contains(title) && s.EndsWith(" Word"));
            }
            catch
            {
                // VSTO ActiveWindow does not return a valid window for Word 2003.
            }

            return 0;
        }


        private static string GetWindowText(IntPtr hWnd)
        {
            // GetWindowTextLength excludes the terminating null, hence the +1; a capacity of 1
            // means the title is empty.
            var capacity = GetWindowTextLength(hWnd) + 1;

            if (capacity > 1)
            {
                var text = new StringBuilder(capacity);
                GetWindowText(hWnd, text, text.Capacity);
                return text.ToString();
            }

            return string.Empty;
        }


        private static int FindWindow(Func<string, bool> windowTextPredicate)
        {
            int result = 0;

            // The callback returns true to continue enumeration, so later matches overwrite
            // earlier ones and the last matching window is returned.
            EnumThreadDelegate callback = (hWnd, lParam) =>
                                              {
                                                  if (windowTextPredicate(GetWindowText(hWnd)))
                                                  {
                                                      result = (int) hWnd;
                                                  }
                                                  return true;
                                              };

            foreach (var thread in Process.GetCurrentProcess().Threads.Cast<ProcessThread>())
            {
                int id = thread.Id;
                EnumThreadWindows(id, callback, IntPtr.Zero);
            }

            return result;
        }
    }
}
