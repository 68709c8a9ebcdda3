using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.ErrorHandling.UI;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Abstract.UI.SearchScopesEditing;
using Xunit;

namespace UseTerm.Tests
{
    /// <summary>
    /// User-defined search scopes, edited in the scope editor of the term-selection window.
    /// </summary>
    [Collection("Word")]
    public class ScopeEditorTests
    {
        /// <summary>
        /// The shared Word session of the "Word" collection, so these tests run one after another.
        /// </summary>
        private readonly WordSession word;

        public ScopeEditorTests(WordSession word)
        {
            this.word = word;
        }

        private EditSearchScopesForm OpenEditor(SelectTermForm form)
        {
            // The scope editor opens from "button1" of the term-selection window.
            var button = word.Find<Button>(form, "button1");
            word.Run(() => button.PerformClick());
            return (EditSearchScopesForm)word.OpenForm(f => f is EditSearchScopesForm);
        }

        /// <summary>
        /// The scope list of the editor shown for the selected scope, or of the window itself.
        /// </summary>
        private EditableScopeList List(Control parent)
        {
            // Each open nested editor has its own list. The last visible one is the innermost one
            // on show.
            return word.Run(() => parent.Controls.Find("editableScopeList", true).Cast<EditableScopeList>().Last(l => l.Visible));
        }

        /// <summary>
        /// The scope list of the aggregated scope shown in the editor.
        /// </summary>
        private EditableScopeList Children(Form editor)
        {
            // An aggregated scope shows its child list in Panel2 of a split container. The last
            // visible one that has content is the innermost one.
            return List(word.Run(() => editor.Controls.Find("splitContainer1", true).Cast<SplitContainer>().Last(c => c.Visible && c.Panel2.Controls.Count > 0).Panel2));
        }

        private void Add(EditableScopeList list, string name, ScopeType type = null)
        {
            word.Run(() =>
            {
                list.Controls.Find("addButton", true)[0].Focus();
                ((Button)list.Controls.Find("addButton", true)[0]).PerformClick();
                // Without a type, the new scope keeps the default type, which is stored as
                // ScopeWithLocations.
                if (type != null)
                    ((ComboBox)list.Controls.Find("typeComboBox", true)[0]).SelectedItem = type;
                list.Controls.Find("nameTextBox", true)[0].Text = name;
            });
        }

        /// <summary>
        /// Types a folder into the new row of the folder list on show.
        /// </summary>
        private DataGridViewRow AddFolder(Form editor, string path)
        {
            var grid = word.Run(() => editor.Controls.Find("dataGridView1", true).Cast<DataGridView>().Last(g => g.Visible));
            // Return starts editing the new row, xdotool types the path as real keystrokes, and
            // the second Return commits it. The committed row then sits just above the new row.
            word.Run(() => { grid.Focus(); grid.CurrentCell = grid.Rows[grid.NewRowIndex].Cells[0]; });
            word.Keys("Return");
            System.Diagnostics.Process.Start("xdotool", "type " + path).WaitForExit();
            word.Keys("Return");
            return word.Run(() => grid.Rows[grid.NewRowIndex - 1]);
        }

        private void Ok(Form editor)
        {
            var ok = word.Find<Button>(editor, "okButton");
            word.Run(() => ok.PerformClick());
        }

        [Fact]
        public void FolderScopeIsAddedStoredAndSearched()
        {
            word.Glossary("specs", "glossary.doc", "Alpha is the first letter.\n", "Alpha");
            var doc = word.Glossary("work", "text.doc", "We use A\n");
            var form = word.OpenSelection(doc, "A");
            var editor = OpenEditor(form);
            var scopes = List(editor);
            // The first three entries are the built-in scopes, in this order.
            Assert.Equal(new[] { "Текущий документ", "Current folder", "Открытые документы" }, word.Run(() => scopes.ScopeViewItems.Select(i => i.Name).Take(3).ToArray()));

            Add(scopes, "Specs");
            AddFolder(editor, Path.Combine(word.Folder, "specs"));
            // This folder exists when added but is deleted before the search, so reading it fails
            // then.
            AddFolder(editor, Directory.CreateDirectory(Path.Combine(word.Folder, "gone")).FullName);
            Ok(editor);
            word.WaitFor(() => !editor.Visible);
            string config = File.ReadAllText(Path.Combine(word.Folder, "config", "Rallavik Terminauthor", "settings.config"));
            Assert.Contains("<TypeName>ScopeWithLocations</TypeName>", config);
            Assert.Contains("<Name>Specs</Name>", config);
            Assert.Contains(Path.Combine(word.Folder, "specs"), config);

            Directory.Delete(Path.Combine(word.Folder, "gone"));
            word.ChooseScope(form, "Specs");
            word.WaitFor(() => word.Listed(form).SequenceEqual(new[] { "Alpha" }));
            // An unreadable folder does not stop the search. Terms from the readable folder are
            // still listed, and an error dialog names the other one.
            var dialog = (ErrorDialog)word.OpenForm(f => f is ErrorDialog);
            Assert.EndsWith("gone' can't be read.", word.Run(() => dialog.logPane1.Messages.Last().Text));

            editor = OpenEditor(form);
            var list = (ListView)word.Run(() => List(editor).Controls.Find("scopesList", true)[0]);
            word.Run(() => list.Items.Cast<ListViewItem>().Single(i => i.Text == "Specs").Selected = true);
            var grid = word.Run(() => editor.Controls.Find("dataGridView1", true).Cast<DataGridView>().Single(g => g.Visible));
            // Two folder rows plus the empty new row.
            word.WaitFor(() => grid.Rows.Count == 3);
            // Only the deleted folder's row shows an access error.
            Assert.Equal(new[] { "Folder can't be accessed.", "" }, word.Run(() => grid.Rows.Cast<DataGridViewRow>().Take(2).Select(r => r.ErrorText ?? "").ToArray()));
            word.Run(() => { editor.Close(); dialog.Close(); });
            word.Run(() => form.Hide());
        }

        [Fact]
        public void AggregatedScopeListsTheTermsOfItsChildren()
        {
            word.Glossary("parts", "glossary.doc", "Beta is the second letter.\n", "Beta");
            var doc = word.Glossary("whole", "text.doc", "Gamma is the third letter. We use B\n", "Gamma");
            var form = word.OpenSelection(doc, "use B");
            var editor = OpenEditor(form);
            Add(List(editor), "Parts");
            AddFolder(editor, Path.Combine(word.Folder, "parts"));
            Add(List(editor), "Everything", AggregatedScope.ScopeType);
            var children = Children(editor);
            // An aggregated scope cannot hold another one, so that type is not offered for its
            // children.
            Assert.DoesNotContain(AggregatedScope.ScopeType, word.Run(() => ((ComboBox)children.Controls.Find("typeComboBox", true)[0]).Items.Cast<ScopeType>().ToArray()));
            // A current-folder child is saved without a name, unlike the empty-named user scope
            // that is refused elsewhere.
            Add(children, "", CurrentFolderScope.ScopeType);
            Add(children, "Parts again");
            AddFolder(editor, Path.Combine(word.Folder, "parts"));
            Ok(editor);
            word.WaitFor(() => !editor.Visible);

            word.ChooseScope(form, "Everything");
            // Beta comes from the folder child and Gamma from the current folder; their order is
            // not fixed, so they are sorted.
            word.WaitFor(() => word.Listed(form).OrderBy(t => t).SequenceEqual(new[] { "Beta", "Gamma" }));
            word.Run(() => form.Hide());
        }

        [Fact]
        public void MovingBetweenScopesOrRetypingAndBackChangesNone()
        {
            var doc = word.Glossary("moves", "text.doc", "We use A\n");
            var form = word.OpenSelection(doc, "A");
            var editor = OpenEditor(form);
            Add(List(editor), "Letters");
            AddFolder(editor, Path.Combine(word.Folder, "g1"));
            AddFolder(editor, Path.Combine(word.Folder, "g2"));
            Add(List(editor), "Combined", AggregatedScope.ScopeType);
            var children = Children(editor);
            Add(children, "Rocks");
            AddFolder(editor, Path.Combine(word.Folder, "g3"));
            Add(children, "", CurrentFolderScope.ScopeType);
            Ok(editor);
            word.WaitFor(() => !editor.Visible);
            string config = Path.Combine(word.Folder, "config", "Rallavik Terminauthor", "settings.config");
            string stored = File.ReadAllText(config);
            Assert.Contains(Path.Combine(word.Folder, "g2"), stored);
            Assert.Contains(Path.Combine(word.Folder, "g3"), stored);

            editor = OpenEditor(form);
            var list = (ListView)word.Run(() => List(editor).Controls.Find("scopesList", true)[0]);
            var type = (ComboBox)word.Run(() => List(editor).Controls.Find("typeComboBox", true)[0]);
            word.Run(() => list.Items.Cast<ListViewItem>().Single(i => i.Text == "Letters").Selected = true);
            // Switching the type to aggregated and back, then moving to another scope, must leave
            // the stored settings unchanged, folders included.
            var folders = word.Run(() => type.SelectedItem);
            word.Run(() => type.SelectedItem = AggregatedScope.ScopeType);
            word.Run(() => type.SelectedItem = folders);
            word.Run(() => list.Items.Cast<ListViewItem>().Single(i => i.Text == "Combined").Selected = true);
            Ok(editor);
            word.WaitFor(() => !editor.Visible);
            Assert.Equal(stored, File.ReadAllText(config));
            word.Run(() => form.Hide());
        }

        [Fact]
        public void RemovedScopeLeavesTheDetails()
        {
            var doc = word.Glossary("removal", "text.doc", "We use A\n");
            var form = word.OpenSelection(doc, "A");
            var editor = OpenEditor(form);
            var scopes = List(editor);
            Add(scopes, "Gone");
            // After deleting the only added scope, nothing is selected: the name and type boxes
            // are empty and disabled, and no folder grid is shown.
            word.Run(() => ((Button)scopes.Controls.Find("deleteButton", true)[0]).PerformClick());

            var name = (TextBox)word.Run(() => scopes.Controls.Find("nameTextBox", true)[0]);
            var type = (ComboBox)word.Run(() => scopes.Controls.Find("typeComboBox", true)[0]);
            Assert.Equal(new object[] { "", false, null, false, false }, word.Run(() => new object[] { name.Text, name.Enabled, type.SelectedItem, type.Enabled,
                editor.Controls.Find("dataGridView1", true).Any(g => g.Visible) }));
            word.Run(() => { editor.Close(); form.Hide(); });
        }

        [Fact]
        public void NamesMustBeGivenAndUnique()
        {
            var doc = word.Glossary("names", "text.doc", "We use A\n");
            var form = word.OpenSelection(doc, "A");
            var editor = OpenEditor(form);
            // An empty name blocks OK with an error.
            Add(List(editor), "");
            Ok(editor);
            var dialog = (ErrorDialog)word.OpenForm(f => f is ErrorDialog);
            Assert.Equal("Search scope name cannot be empty.", word.Run(() => dialog.logPane1.Messages.Last().Text));

            // The first scope is renamed "Twice" before a second scope with the same name is
            // added.
            word.Run(() => List(editor).Controls.Find("nameTextBox", true)[0].Text = "Twice");
            Add(List(editor), "Twice");
            Ok(editor);
            Assert.Equal("Search scope name 'Twice' must be unique.", word.Run(() => dialog.logPane1.Messages.Last().Text));
            // A failed check keeps the editor open for correction.
            Assert.True(word.Run(() => editor.Visible));
            word.Run(() => ((Button)List(editor).Controls.Find("deleteButton", true)[0]).PerformClick());
            Assert.Single(word.Run(() => List(editor).ScopeViewItems.Where(i => i.Name == "Twice").ToArray()));

            // Cancel discards the edits, so no "Twice" scope reaches the selection window's scope
            // box.
            word.Run(() => word.Find<Button>(editor, "cancelButton").PerformClick());
            word.WaitFor(() => !editor.Visible);
            Assert.DoesNotContain("Twice", word.Run(() => word.Find<ComboBox>(form, "comboBox1").Items.Cast<object>().Select(i => i.ToString()).ToArray()));
            word.Run(() => { form.Hide(); dialog.Close(); });
        }
    }
}
