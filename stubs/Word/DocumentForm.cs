// Stand-in for Word's document window: the ribbon's tabs as rows of buttons, and a text box that
// shows the document (bold where a bold style applies, links underlined). Its selection is the
// window's Selection; typing edits the document. Ctrl+O opens a file, Ctrl+S saves.
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;

namespace Microsoft.Office.Interop.Word
{
    internal class DocumentForm : Form
    {
        private readonly Window window;
        private readonly RichTextBox editor = new RichTextBox { Name = "editor", Dock = DockStyle.Fill, HideSelection = false, DetectUrls = false };
        private bool rendering;
        private bool editing;

        public DocumentForm(Window window)
        {
            this.window = window;
            Width = 900;
            Height = 600;
            KeyPreview = true;
            Controls.Add(editor);
            foreach (var tab in window.Document.Application.Ribbons.SelectMany(r => r.Tabs))
                Controls.Add(RibbonRow(tab));
            Render();
            // The box drops the formatting given before it is shown: it is drawn again then.
            Shown += (sender, args) => Render();
            window.Document.Changed += () =>
            {
                if (!editing)
                    Render();
            };
            editor.TextChanged += (sender, args) => OnEdited();
            // The box does not report every change of its selection, so it is also checked often.
            editor.SelectionChanged += (sender, args) => SyncSelection();
            var selectionTimer = new Timer { Interval = 100, Enabled = true };
            selectionTimer.Tick += (sender, args) => SyncSelection();
            FormClosed += (sender, args) => selectionTimer.Dispose();
            Activated += (sender, args) => window.Document.Application.Activate(window.Document);
            // A click gives the box the keyboard back, also after a window of the add-in closed.
            editor.MouseDown += (sender, args) => editor.Focus();
            editor.Enter += (sender, args) => window.Document.Application.Activate(window.Document);
            // Closing the window closes its document without saving and without asking, unlike
            // Word, which asks about unsaved changes; this happens only if the window is still the
            // document's active window.
            FormClosed += (sender, args) =>
            {
                if (window.Document.ActiveWindow == window)
                {
                    object no = false, missing = Type.Missing;
                    window.Document.Close(ref no, ref missing, ref missing);
                }
            };
            KeyDown += (sender, args) =>
            {
                if (args.Control && args.KeyCode == Keys.O)
                    OpenFile();
                else if (args.Control && args.KeyCode == Keys.S)
                    SaveFile();
            };
        }

        internal RichTextBox Editor
        {
            get { return editor; }
        }

        public void ShowAndActivate()
        {
            if (!Visible)
                Show();
            Activate();
            editor.Focus();
        }

        public void ShowSelection()
        {
            rendering = true;
            editor.Select(window.Selection.Start, window.Selection.End - window.Selection.Start);
            rendering = false;
        }

        private void SyncSelection()
        {
            // Mono counts each line break of the selection twice in SelectionLength.
            int start = editor.SelectionStart, end = start + editor.SelectedText.Length;
            if (!rendering && (start != window.Selection.Start || end != window.Selection.End))
                window.Selection.Set(start, end);
        }

        private static Control RibbonRow(RibbonTab tab)
        {
            var row = new FlowLayoutPanel { Dock = DockStyle.Top, AutoSize = true, Name = "ribbon" };
            var tip = new ToolTip();
            row.Controls.Add(new Label { Text = tab.Label, AutoSize = true, Font = new System.Drawing.Font(SystemFonts.DefaultFont, FontStyle.Bold) });
            foreach (var group in tab.Groups)
            {
                row.Controls.Add(new Label { Text = "| " + group.Label + ":", AutoSize = true });
                foreach (var control in group.Items)
                {
                    var button = new Button { AutoSize = true, Tag = control };
                    Action show = () =>
                    {
                        button.Text = control.Label;
                        button.Enabled = control.Enabled;
                        tip.SetToolTip(button, control.SuperTip);
                    };
                    show();
                    control.Changed += show;
                    button.Click += (sender, args) => control.OnClick();
                    row.Controls.Add(button);
                }
            }
            return row;
        }

        private void Render()
        {
            var document = window.Document;
            Text = document.Name + " - Word";
            rendering = true;
            // This stub shows only the text, bold style runs and hyperlinks, with paragraph marks
            // as line breaks and '\a' marks as ¤, unlike Word, which displays all of a document's
            // formatting.
            editor.Text = document.text.Replace('\r', '\n').Replace('\a', '\u00a4');
            editor.SelectAll();
            editor.SelectionFont = editor.Font;
            foreach (var run in document.styleRuns.Where(r => r.Style.Font.Bold != 0))
                Format(run, FontStyle.Bold, editor.ForeColor);
            foreach (var link in document.hyperlinks)
                Format(link, FontStyle.Underline, Color.Blue);
            rendering = false;
            ShowSelection();
        }

        private void Format(Span span, FontStyle style, Color color)
        {
            editor.Select(span.Start, span.End - span.Start);
            editor.SelectionFont = new System.Drawing.Font(editor.Font, style);
            editor.SelectionColor = color;
        }

        /// <summary>
        /// Puts the text typed in the box into the document: the part between the common start
        /// and the common end of the old and the new text.
        /// </summary>
        private void OnEdited()
        {
            if (rendering)
                return;
            string old = window.Document.text;
            string now = editor.Text.Replace('\n', '\r').Replace('\u00a4', '\a');
            int start = 0;
            while (start < old.Length && start < now.Length && old[start] == now[start])
                start++;
            int tail = 0;
            while (tail < old.Length - start && tail < now.Length - start && old[old.Length - 1 - tail] == now[now.Length - 1 - tail])
                tail++;
            editing = true;
            window.Document.Replace(start, old.Length - tail, now.Substring(start, now.Length - tail - start));
            editing = false;
        }

        private void OpenFile()
        {
            using (var dialog = new OpenFileDialog { Filter = "Word documents (*.doc)|*.doc*|All files|*.*" })
            {
                if (dialog.ShowDialog(this) != DialogResult.OK)
                    return;
                window.Document.Application.Documents.OpenInWindow(dialog.FileName);
            }
        }

        private void SaveFile()
        {
            if (window.Document.Path.Length > 0)
            {
                window.Document.Save();
                return;
            }
            using (var dialog = new SaveFileDialog { Filter = "Word documents (*.doc)|*.doc", DefaultExt = "doc", FileName = window.Document.Name + ".doc" })
            {
                if (dialog.ShowDialog(this) == DialogResult.OK)
                    window.Document.SaveAs(dialog.FileName);
            }
        }
    }
}
