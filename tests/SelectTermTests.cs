using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.ErrorHandling.UI;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UseTerm.Tests
{
    /// <summary>
    /// Choosing a term in the term-selection window and inserting a reference to it.
    /// </summary>
    [Collection("Word")]
    public class SelectTermTests
    {
        private readonly WordSession word;

        public SelectTermTests(WordSession word)
        {
            this.word = word;
        }

        [Fact]
        public void TypedPhraseBecomesAReferenceToTheChosenTerm()
        {
            word.Glossary("letters", "greek.doc", "Alpha is the first letter.\nBeta is the second letter.\n", "Alpha", "Beta");
            var doc = word.Glossary("letters", "text.doc", "We use Al\n");
            var form = word.OpenSelection(doc, "Al");
            var text = word.Find<TextBox>(form, "termTextBox");
            Assert.Equal("Al", word.Run(() => text.Text));

            word.ChooseScope(form, "Current folder");
            word.WaitFor(() => word.Listed(form).Length == 2);
            word.Type(form, "End p h");
            Assert.Equal("Alpha", word.Run(() => text.Text));
            word.Type(form, "Return");
            word.WaitFor(() => !form.Visible);

            var link = word.Run(() => doc.Hyperlinks.Cast<Word.Hyperlink>().Single());
            Assert.Equal("We use Alpha\r", word.Run(() => doc.Content.Text));
            Assert.Equal(Path.Combine(word.Folder, "letters", "greek.doc"), link.Address);
            Assert.Matches("^t_[0-9a-f]{32}$", link.SubAddress);
            Assert.Equal("is the first letter. Beta is the second letter", link.ScreenTip);
        }
    
        [Fact]
        public void LastScopeAndFoundTermsAreKeptUntilReload()
        {
            var glossary = word.Glossary("cached", "glossary.doc", "Alpha is the first letter.\nBeta is the second letter.\n", "Alpha");
            var doc = word.Glossary("cached", "text.doc", "We use B\n");
            var form = word.OpenSelection(doc, "B");
            word.ChooseScope(form, "Current folder");
            word.WaitFor(() => word.Listed(form).Length == 1);
            word.Type(form, "Escape");
            word.WaitFor(() => !form.Visible);

            word.Select(glossary, "Beta");
            word.Keys("ctrl+d");
            word.WaitFor(() => glossary.Bookmarks.Count == 2);
            word.Run(() => glossary.Save());
            form = word.OpenSelection(doc, "B");
            Assert.Equal("Current folder", word.Run(() => word.Find<ComboBox>(form, "comboBox1").Text));
            Assert.Equal(new[] { "Alpha" }, word.Listed(form));
            Assert.Contains(doc.FullName + ":LastSoughtScopeKey\" value=\"CurrentFolder\"",
                File.ReadAllText(Path.Combine(word.Folder, "config", "Rallavik Terminauthor", "settings.config")));

            word.Type(form, "F5");
            word.WaitFor(() => word.Listed(form).Length == 2);
            word.Run(() => form.Close());
            var rebuilt = word.OpenSelection(doc, "B");
            Assert.NotSame(form, rebuilt);
            word.Type(rebuilt, "Escape");
        }

        [Fact]
        public void DuplicateAndUnreadableDocumentsAreReportedWithLinks()
        {
            var glossary = word.Glossary("copies", "glossary.doc", "Alpha is the first letter.\n", "Alpha");
            File.Copy(glossary.FullName, Path.Combine(word.Folder, "copies", "copy.doc"));
            word.File(Path.Combine("copies", "broken.doc"), "<document><text>x</text><bookmark name='t_1'/></document>");
            var doc = word.Glossary("copies", "text.doc", "We use A\n");
            var form = word.OpenSelection(doc, "A");
            word.ChooseScope(form, "Current folder");

            var dialog = (ErrorDialog)word.OpenForm(f => f is ErrorDialog);
            var messages = word.Run(() => dialog.logPane1.Messages.ToArray());
            Assert.Equal(new[] { "Alpha" }, word.Listed(form));
            var error = messages.Single(m => m.Severity == LogPaneMessageSeverities.Error);
            Assert.EndsWith("broken.doc</a>' can't be read.", error.Text);
            var warning = messages.Single(m => m.Severity == LogPaneMessageSeverities.Warning);
            Assert.StartsWith("Duplicate term <a href='file://", warning.Text);

            string href = warning.Text.Split('\'')[1];
            word.Run(() => dialog.logPane1.ObjectForScripting.GetType().GetMethod("ElementClicked").Invoke(dialog.logPane1.ObjectForScripting, new object[] { "", href }));
            var opened = word.Run(() => word.Application.ActiveDocument);
            Assert.Equal(new Uri(href.Split('#')[0]).LocalPath, opened.FullName);
            Assert.Equal("Alpha", word.Run(() => word.Application.Selection.Text));
            word.Run(() => { form.Hide(); dialog.Close(); });
        }

        [Fact]
        public void ReferenceTakesTheTermsNewDescription()
        {
            var glossary = word.Glossary("updates", "glossary.doc", "Alpha is the first letter.\n", "Alpha");
            var doc = word.Glossary("updates", "text.doc", "We use Alpha\n");
            var form = word.OpenSelection(doc, "Alpha");
            word.ChooseScope(form, "Current folder");
            word.WaitFor(() => word.Listed(form).Length == 1);
            word.Type(form, "Down Return");
            word.WaitFor(() => doc.Hyperlinks.Count == 1);

            word.Select(glossary, "first");
            word.Keys("s e c o n d");
            word.Keys("ctrl+s");
            word.Select(doc, "We use Alpha");
            word.Click(doc, "Обновление термина из файла");
            Assert.Equal("is the second letter", word.Run(() => doc.Hyperlinks.Cast<Word.Hyperlink>().Single().ScreenTip));
        }
    
        [Fact]
        public void DetailsShowDescriptionsAndSubTermsUnderTheirParents()
        {
            var doc = word.Glossary("details", "glossary.doc", "Alpha is the first letter. It has a long history.\nBeta\nGamma\tthe third letter\tused in physics\n", "Alpha", "Beta", "Gamma");
            word.Select(doc, "long history");
            word.Keys("ctrl+shift+d");
            word.WaitFor(() => doc.Bookmarks.Count == 4);
            var other = word.Glossary("elsewhere", "other.doc", "Delta is the fourth letter.\n", "Delta");
            var form = word.OpenSelection(doc, "Beta");
            word.ChooseScope(form, "Открытые документы");
            word.WaitFor(() => word.Listed(form).Contains("Delta"));
            var list = word.Find<ListView>(form, "terms");
            var rows = word.Run(() => list.Items.Cast<ListViewItem>().Where(i => i.SubItems[3].Text == "glossary.doc" && i.SubItems[4].Text.Contains("/details/") || i.SubItems[3].Text == "other.doc").ToDictionary(i => i.SubItems[1].Text + "|" + i.SubItems[2].Text, i => i));
            Assert.True(word.Run(() => word.Find<Control>(form, "subTermContainer").Visible));
            Assert.True(word.Run(() => word.Find<Control>(form, "subTermLabel").Right <= word.Find<Control>(form, "subtermTextBox").Left
                && word.Find<Control>(form, "subtermTextBox").Right <= word.Find<Control>(form, "insertSubTerm").Left));

            string Details(string key) => word.Run(() =>
            {
                rows[key].Selected = true;
                return word.Find<TextBox>(form, "descriptionTextBox").Text + " / " + word.Find<TextBox>(form, "documentTextbox").Text + " / " + word.Find<TextBox>(form, "locationTextbox").Text;
            });
            Assert.Equal("is the first letter. Beta / glossary.doc / " + Path.Combine(word.Folder, "details") + "/", Details("Alpha|"));
            Assert.Equal("the third letter. used in physics / glossary.doc / " + Path.Combine(word.Folder, "details") + "/", Details("Gamma|"));
            Assert.Equal("is the first letter. Beta / glossary.doc / " + Path.Combine(word.Folder, "details") + "/", Details("Alpha|long history"));
            Assert.Equal("is the fourth letter / other.doc / " + Path.Combine(word.Folder, "elsewhere") + "/", Details("Delta|"));
            word.Run(() => form.Hide());
        }
    }
}
