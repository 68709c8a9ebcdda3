using System;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.UI;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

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
                System.Windows.Forms.Application.Run();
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
                object fileName = path, visible = true, missing = System.Type.Missing;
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

        /// <summary>
        /// A saved document in a folder of its own with the terms made from the phrases.
        /// </summary>
        public Word.Document Glossary(string folder, string name, string text, params string[] terms)
        {
            Directory.CreateDirectory(Path.Combine(Folder, folder));
            var doc = Open(File(Path.Combine(folder, name), text));
            foreach (var term in terms)
            {
                int count = Run(() => doc.Bookmarks.Count);
                Select(doc, term);
                Keys("ctrl+d");
                WaitFor(() => doc.Bookmarks.Count == count + 1);
            }
            Run(() => doc.Save());
            return doc;
        }

        public SelectTermForm OpenSelection(Word.Document doc, string caretAfter)
        {
            Select(doc, caretAfter);
            int end = Run(() => Application.Selection.End);
            Run(() => doc.Range(end, end).Select());
            WaitFor(() => Application.Selection.Start == end);
            Keys("ctrl+space");
            return (SelectTermForm)OpenForm(f => f is SelectTermForm);
        }

        public T Find<T>(Form form, string name) where T : Control
        {
            return (T)Run(() => form.Controls.Find(name, true)[0]);
        }

        /// <summary>
        /// Types into the term box of the window.
        /// </summary>
        public void Type(SelectTermForm form, string keys)
        {
            var text = Find<TextBox>(form, "termTextBox");
            Run(() => { form.Activate(); text.Focus(); });
            Keys(keys);
        }

        public void ChooseScope(SelectTermForm form, string title)
        {
            var combo = Find<ComboBox>(form, "comboBox1");
            Run(() => combo.SelectedItem = combo.Items.Cast<object>().First(i => i.ToString() == title));
        }

        public string[] Listed(SelectTermForm form)
        {
            var list = Find<ListView>(form, "terms");
            return Run(() => list.Items.Cast<ListViewItem>().Select(i => i.SubItems[1].Text).ToArray());
        }

        public void Dispose()
        {
        }
    }

    /// <summary>
    /// The add-in and some tests set the process-wide service locator, so tests run one at a time.
    /// </summary>
    [CollectionDefinition("Word")]
    public class WordCollection : ICollectionFixture<WordSession>
    {
    }
}
