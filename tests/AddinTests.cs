/*
 * UI tests that drive the add-in inside the shared Word session of the "Word" collection. xUnit
 * does not run tests of one collection in parallel, so the tests never share the session at the
 * same time. Each test opens a document with the three-paragraph Text, selects phrases, presses
 * keys or clicks ribbon buttons, then checks bookmarks, styles, button states and forms. Calls on
 * Word objects and windows go through word.Run, and the results of keys and clicks are polled with
 * WaitFor.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Rallavik.UseTerm.Abstract.UI;
using Xunit;
using Word = Microsoft.Office.Interop.Word;

namespace UseTerm.Tests
{
    /// <summary>
    /// The add-in's ribbon and keyboard commands, run in Word's windows as a user runs them.
    /// </summary>
    [Collection("Word")]
    public class AddinTests
    {
        /// <summary>
        /// Each "\n" becomes a paragraph mark: the first paragraph is 49 characters (0-48), its
        /// mark is at 49, so "Beta" spans 50-54 and "Alpha" 0-5.
        /// </summary>
        private const string Text = "Alpha is the first letter. It has a long history.\nBeta follows alpha.\nGamma comes third.\n";
        private readonly WordSession word;

        public AddinTests(WordSession word)
        {
            this.word = word;
        }

        /// <summary>
        /// Sorted by Start, so index 0 is the term earliest in the text.
        /// </summary>
        private Word.Bookmark[] Terms(Word.Document doc)
        {
            return word.Run(() => doc.Bookmarks.Cast<Word.Bookmark>().OrderBy(b => b.Start).ToArray());
        }

        private string StyleOf(Word.Bookmark bookmark)
        {
            return word.Run(() => (bookmark.Range.Style as Word.Style)?.NameLocal);
        }

        /// <summary>
        /// Waits for exactly one more bookmark; ctrl+d is expected to make a term, and the tests
        /// pass ctrl+shift+d for a subterm.
        /// </summary>
        private void MakeTerm(Word.Document doc, string phrase, string keys = "ctrl+d")
        {
            int count = Terms(doc).Length;
            word.Select(doc, phrase);
            word.Keys(keys);
            word.WaitFor(() => doc.Bookmarks.Count == count + 1);
        }

        [Fact]
        public void RibbonShowsTheTabAndFollowsTheSelection()
        {
            var doc = word.Open(word.File("ribbon.doc", Text));
            var ribbon = word.Run(() => word.Window(doc).Controls.Find("ribbon", true).Single());
            var labels = word.Run(() => ribbon.Controls.OfType<Label>().Select(l => l.Text).ToArray());
            var buttons = word.Run(() => ribbon.Controls.OfType<Button>().ToDictionary(b => b.Text, b => ((RibbonControl)b.Tag).SuperTip));

            Assert.Equal(new[] { "Терминология", "| Новые термины:", "| Связи:", "| Управление терминами:" }, labels);
            Assert.Equal(7, buttons.Count);
            Assert.Equal("Создадим новый термин?", buttons["Создать термин"]);
            Assert.Equal("Выберите термин для установки в предыдущую/текущую фразу?", buttons["Выбрать термин для фразы"]);
            // "intro" does not look like a term name (t_…), and the test expects it to leave
            // "Create subterm" disabled.
            word.Run(() => { object alpha = doc.Range(0, 5); doc.Bookmarks.Add("intro", ref alpha); });
            word.Select(doc, "first letter");
            word.WaitFor(() => word.Button(doc, "Создать термин").Enabled);
            Assert.False(word.Run(() => word.Button(doc, "Создать подтермин").Enabled));
            // Range 50-54 is "Beta". Once a bookmark named like a term exists, "Create subterm" is
            // expected to become enabled.
            word.Run(() => { object beta = doc.Range(50, 54); doc.Bookmarks.Add("t_old_notes", ref beta); });
            word.Select(doc, "Gamma");
            word.WaitFor(() => word.Button(doc, "Создать подтермин").Enabled);
            // A selection that crosses a paragraph mark is expected to disable "Create term".
            word.Select(doc, "history.\nBeta");
            word.WaitFor(() => !word.Button(doc, "Создать термин").Enabled);
        }

        [Fact]
        public void PhrasesBecomeTermsAndSubTerms()
        {
            var doc = word.Open(word.File("create.doc", Text));
            // Selects "Alpha " with its trailing space; the term is expected to cover only
            // "Alpha".
            word.Select(doc, " Alpha ".Trim() + " ");
            word.WaitFor(() => word.Button(doc, "Создать термин").Enabled);
            word.Click(doc, "Создать термин");
            MakeTerm(doc, "long history", "ctrl+shift+d");
            MakeTerm(doc, "Gamma");

            var terms = Terms(doc);
            Assert.Matches("^t_[0-9a-f]{32}$", terms[0].Name);
            Assert.Equal("Alpha", word.Run(() => terms[0].Range.Text));
            Assert.Equal("Term", StyleOf(terms[0]));
            // Subterm bookmark names carry a "_1" suffix after the 32 hex digits.
            Assert.Matches("^t_[0-9a-f]{32}_1$", terms[1].Name);
            Assert.Equal("Subterm", StyleOf(terms[1]));
            // The document starts with no styles; the two styles exist only because terms of each
            // kind were made.
            Assert.Equal(new[] { "Term", "Subterm" }, word.Run(() => doc.Styles.Cast<Word.Style>().Select(s => s.NameLocal).ToArray()));

            word.Select(doc, "Alpha");
            // A phrase that is already a term cannot be made a term again.
            word.WaitFor(() => !word.Button(doc, "Создать термин").Enabled);
        }

        [Fact]
        public void CaretMovesBetweenTermsAndTermsAreDeleted()
        {
            var doc = word.Open(word.File("move.doc", Text));
            MakeTerm(doc, "Alpha");
            MakeTerm(doc, "Beta");
            MakeTerm(doc, "Gamma");
            word.Select(doc, "follows");

            // The caret is in the Beta paragraph after the Beta term, so "Next" jumps to Gamma;
            // two "Previous" clicks then go Gamma to Beta to Alpha.
            word.Click(doc, "Следующий");
            Assert.Equal("Gamma", word.Run(() => word.Application.Selection.Text));
            word.Click(doc, "Предыдущий");
            word.Click(doc, "Предыдущий");
            Assert.Equal("Alpha", word.Run(() => word.Application.Selection.Text));

            // This selection covers the Alpha and Beta terms but not Gamma.
            word.Select(doc, "Alpha is the first letter. It has a long history.\nBeta");
            word.WaitFor(() => word.Button(doc, "Удалить терминированные фразы").Enabled);
            word.Click(doc, "Удалить терминированные фразы");
            word.WaitFor(() => doc.Bookmarks.Count == 1);
            Assert.Equal("Gamma", word.Run(() => Terms(doc)[0].Range.Text));
            // Deleting removes the bookmarks and their Term style but leaves the text in place.
            Assert.Null(word.Run(() => doc.Range(0, 5).Style));
            Assert.StartsWith("Alpha is", word.Run(() => doc.Content.Text));
        }

        [Fact]
        public void TermsStayAfterSaveAndReopen()
        {
            var doc = word.Open(word.File("keep.doc", Text));
            MakeTerm(doc, "Beta");
            word.Run(() => doc.Save());
            word.Run(() => { object no = false, missing = Type.Missing; doc.Close(ref no, ref missing, ref missing); });

            doc = word.Open(Path.Combine(word.Folder, "keep.doc"));
            var term = Terms(doc).Single();
            Assert.Equal("Beta", word.Run(() => term.Range.Text));
            Assert.Equal("Term", StyleOf(term));
            var editor = (RichTextBox)word.Window(doc).Controls.Find("editor", true)[0];
            // The reopened editor shows the term in bold, so the Term style survived the save as
            // well as the bookmark.
            word.WaitFor(() => editor.Rtf.Contains(@"\b Beta"));
        }

        [Fact]
        public void ChoosingATermNeedsASavedDocument()
        {
            // A new document has never been saved, so choosing a term is expected to show an error
            // box and no SelectTermForm.
            var doc = word.Run(() => word.Application.Documents.Add());
            word.Run(() => word.Window(doc).Controls.Find("editor", true)[0].Text = "Alpha\n");
            word.Select(doc, "Alpha");
            word.ClickLater(doc, "Выбрать термин для фразы");
            var box = word.OpenForm(f => f.Text == "Ошибка");
            word.Run(() => box.Close());
            Assert.False(word.Run(() => Application.OpenForms.OfType<SelectTermForm>().Any(f => f.Visible)));
            word.Run(() => { object no = false, missing = Type.Missing; doc.Close(ref no, ref missing, ref missing); });

            var saved = word.Open(word.File("saved.doc", Text));
            word.Select(saved, "Beta");
            // ctrl+space is the keyboard route to the same command; with a saved document it opens
            // the selection form.
            word.Keys("ctrl+space");
            var form = word.OpenForm(f => f is SelectTermForm);
            word.Run(() => form.Hide());
        }
    }
}
