using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UseTerm.Tests
{
    /// <summary>
    /// Word started with the add-in, as the host program starts it, on a UI thread of its own.
    /// Tests act on its windows as a user does, through that thread.
    /// </summary>
    public class WordSession : IDisposable
    {
        private readonly Control marshal;
        public readonly Word.Application Application;
        public readonly string Folder = Path.Combine(Path.GetTempPath(), "useterm-" + Guid.NewGuid().ToString("N"));

        public WordSession()
        {
            Directory.CreateDirectory(Folder);
            // The add-in keeps its settings and term caches in the user's folders: here, the test's.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(Folder, "config"));
            Environment.SetEnvironmentVariable("XDG_CACHE_HOME", Path.Combine(Folder, "cache"));
            var ready = new ManualResetEvent(false);
            Word.Application application = null;
            Control control = null;
            var thread = new Thread(() =>
            {
                control = new Control();
                control.CreateControl();
                application = WordHost.Program.Start(new string[0]);
                ready.Set();
                try { System.Windows.Forms.Application.Run(); } catch (Exception e) { System.IO.File.WriteAllText("/tmp/ui.log", e.ToString()); throw; }
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.IsBackground = true;
            thread.Start();
            ready.WaitOne();
            Application = application;
            marshal = control;
        }

        public T Run<T>(Func<T> func)
        {
            return (T)marshal.Invoke(func);
        }

        public void Run(Action action)
        {
            marshal.Invoke(action);
        }

        /// <summary>
        /// Lets the UI thread work until the condition holds.
        /// </summary>
        public void WaitFor(Func<bool> condition)
        {
            for (int i = 0; i < 200; i++)
            {
                if (Run(condition))
                    return;
                Thread.Sleep(50);
            }
            Assert.True(Run(condition), "timed out");
        }

        public string File(string name, string text)
        {
            string path = Path.Combine(Folder, name);
            System.IO.File.WriteAllText(path, text);
            return path;
        }

        public Word.Document Open(string path)
        {
            return Run(() =>
            {
                object fileName = path, visible = true, missing = Type.Missing;
                return Application.Documents.Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing,
                    ref missing, ref missing, ref missing, ref missing, ref missing, ref visible, ref missing, ref missing, ref missing, ref missing);
            });
        }

        public Form Window(Word.Document document)
        {
            return Run(() => System.Windows.Forms.Application.OpenForms.Cast<Form>().First(f => f.Handle.ToInt32() == document.ActiveWindow.Hwnd));
        }

        /// <summary>
        /// Selects text in the document's window, as with the mouse.
        /// </summary>
        public void Select(Word.Document document, string text, int occurrence = 0)
        {
            var window = Window(document);
            var editor = (RichTextBox)window.Controls.Find("editor", true)[0];
            Run(() => document.ActiveWindow.SetFocus());
            int start = Run(() =>
            {
                int at = -1;
                for (int i = 0; i <= occurrence; i++)
                    at = editor.Text.IndexOf(text, at + 1, StringComparison.Ordinal);
                editor.Focus();
                editor.Select(at, text.Length);
                return at;
            });
            WaitFor(() => Application.Selection.Start == start && Application.Selection.End == start + text.Length);
        }

        public Button Button(Word.Document document, string label)
        {
            return Run(() => Window(document).Controls.Find("ribbon", true).SelectMany(r => r.Controls.OfType<Button>()).First(b => b.Text == label));
        }

        public void Click(Word.Document document, string label)
        {
            var button = Button(document, label);
            Run(() => button.PerformClick());
        }

        /// <summary>
        /// Clicks without waiting for what the click does, such as a modal box.
        /// </summary>
        public void ClickLater(Word.Document document, string label)
        {
            var button = Button(document, label);
            marshal.BeginInvoke((Action)button.PerformClick);
        }

        /// <summary>
        /// Types keys into the focused window, as the keyboard does.
        /// </summary>
        public void Keys(string keys)
        {
            System.Diagnostics.Process.Start("xdotool", "key " + keys).WaitForExit();
            Thread.Sleep(200);
        }

        public Form OpenForm(Func<Form, bool> match)
        {
            Form form = null;
            WaitFor(() => (form = System.Windows.Forms.Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Visible && match(f))) != null);
            return form;
        }

        public void Dispose()
        {
        }
    }

    [CollectionDefinition("Word")]
    public class WordCollection : ICollectionFixture<WordSession>
    {
    }
}
