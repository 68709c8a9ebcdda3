/*
 * Static helpers over the Word object model for reading the text at the caret, trimming ranges,
 * opening, reopening, closing and saving documents, and finding bookmarks before or after a range.
 * The open helpers first look for an already open document and report it through isAlreadyOpen,
 * calling Documents.Open only when none is found. Several helpers change the Range passed to them
 * in place, so callers that need the original span should pass a copy.
 */
using System;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Word;
using Rallavik.UseTerm.Common.Utils.Data;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Abstract.Utils;


namespace UseTermWordAddin
{
    public static partial class WordRoutines
    {
        /// <summary>
        /// Returns the style Word applies to the paragraph following one in the range's style, or
        /// null when the range has no style object.
        /// </summary>
        public static Style TryGetNextParagraphStyle(Range range)
        {
            var result = (Style) range.Style;
            if (result != null)
            {
                result = (Style) result.NextParagraphStyle;
            }
            return result;
        }


        public static void Pass(Action<object> action, object value)
        {
            action(value);
        }


        /// <summary>
        /// Word ends table cells with character 7 and paragraphs with a carriage return; removing
        /// one such mark from the end keeps it out of the range's text.
        /// </summary>
        public static void CollapseRangeOutOfEndControlSymbols(Range range)
        {
            var text = range.Text;
            if (text != null && (text.EndsWith("\x07") || text.EndsWith("\r")))
            {
                range.SetRange(range.Start, range.End - 1);
            }
        }


        /// <summary>
        /// Strips leading and trailing characters that are neither word characters nor parentheses
        /// or brackets, e.g. "--Term;" gives "Term"; returns null when nothing matches or the
        /// result still starts with such a character, as "..." does.
        /// </summary>
        public static string TrimText(this string text)
        {
            Match m = ignoreSymbolsAtDescriptionEndsRegex.Match(text);
            if (m.Success)
            {
                text = m.Groups[1].Value;

                if (!notWordRegex.IsMatch(text))
                {
                    return text;
                }
            }

            return null;
        }


        /// <summary>
        /// Shrinks the range one character at a time, first from the end and then from the start,
        /// while the patterns report a trailing or leading whitespace or control character; Text is
        /// re-read after each step because SetRange changes it.
        /// </summary>
        public static void TrimRange(Range range)
        {
            string text = range.Text;

            while (!string.IsNullOrEmpty(text))
            {
                if (!endsWithTrimmableSymbolRegex.IsMatch(text))
                {
                    break;
                }
                range.SetRange(range.Start, range.End - 1);
                text = range.Text;
            }

            while (!string.IsNullOrEmpty(text))
            {
                if (!startsWithTrimmableSymbolRegex.IsMatch(text))
                {
                    return;
                }
                range.SetRange(range.Start + 1, range.End);
                text = range.Text;
            }
        }


        /// <summary>
        /// Reuses a document that is already open, whatever its mode, and sets isAlreadyOpen so the
        /// caller can tell this method did not open it.
        /// </summary>
        public static Document OpenDocumentReadOnly(Microsoft.Office.Interop.Word.Application application, Uri fileUri,
                                                    out bool isAlreadyOpen)
        {
            isAlreadyOpen = false;

            Document result = TryGetOpenDocument(application, fileUri);

            if (result != null)
            {
                isAlreadyOpen = true;
            }
            else
            {
                object filePath = fileUri.GetFilePath();

                // Arguments are positional: the third, fourth, twelfth and thirteenth are Word's
                // ReadOnly, AddToRecentFiles, Visible and OpenAndRepair parameters, the rest left
                // as MISSING.
                result = application.Documents.Open(ref filePath, ref Declarations.MISSING, ref Declarations.READONLY,
                                                    ref Declarations.FALSE, ref Declarations.MISSING,
                                                    ref Declarations.MISSING,
                                                    ref Declarations.MISSING, ref Declarations.MISSING,
                                                    ref Declarations.MISSING,
                                                    ref Declarations.MISSING, ref Declarations.MISSING,
                                                    ref Declarations.FALSE,
                                                    ref Declarations.FALSE, ref Declarations.MISSING,
                                                    ref Declarations.MISSING, ref Declarations.MISSING);
            }
            return result;
        }


        public static Document OpenDocumentWritable(Microsoft.Office.Interop.Word.Application application, Uri fileUri,
                                                    out bool isAlreadyOpen)
        {
            return OpenDocumentWritable(application, fileUri, false, out isAlreadyOpen);
        }

        /// <summary>
        /// Unlike the read-only variant, an already open document is accepted only if it is
        /// writable; a read-only one raises InvalidOperationException rather than being reopened.
        /// </summary>
        public static Document OpenDocumentWritable(Microsoft.Office.Interop.Word.Application application, Uri fileUri,
                                                    bool makeVisible, out bool isAlreadyOpen)
        {
            isAlreadyOpen = false;

            Document result = TryGetOpenDocument(application, fileUri);

            if (result != null)
            {
                if (result.ReadOnly)
                    throw new InvalidOperationException("Document [" + fileUri +
                                                        "] is already open in read-only mode and thus cannot be opened in writable mode.");

                isAlreadyOpen = true;
            }
            else
            {
                // Documents.Open takes its arguments by ref as object, so the flag is boxed into a
                // local first.
                object makeVisibleObj = makeVisible;
                object filePath = fileUri.GetFilePath();

                result = application.Documents.Open(ref filePath, ref Declarations.MISSING, ref Declarations.FALSE,
                                                    ref Declarations.FALSE, ref Declarations.MISSING,
                                                    ref Declarations.MISSING,
                                                    ref Declarations.MISSING, ref Declarations.MISSING,
                                                    ref Declarations.MISSING,
                                                    ref Declarations.MISSING, ref Declarations.MISSING,
                                                    ref makeVisibleObj,
                                                    ref Declarations.FALSE, ref Declarations.MISSING,
                                                    ref Declarations.MISSING, ref Declarations.MISSING);
            }
            return result;
        }


        public static void ReopenDocumentInWritableMode(Microsoft.Office.Interop.Word.Application application,
                                                        ref Document doc)
        {
            // The URI is taken from FullName before closing, since the path is still needed after
            // the document object has been closed.
            var docUri = new Uri(doc.FullName);

            CloseDocument(doc);

            bool isAlreadyOpen;
            // The ref parameter is replaced with the newly opened document, so the caller's
            // variable no longer points to the closed one.
            doc = OpenDocumentWritable(application, docUri, out isAlreadyOpen);
        }


        public static void CloseDocument(Document doc)
        {
            // The first Close argument is Word's SaveChanges parameter, passed as
            // Declarations.FALSE; the other two are left MISSING.
            doc.Close(ref Declarations.FALSE, ref Declarations.MISSING, ref Declarations.MISSING);
        }


        public static void ShowAndRunSaveAsDialog(Document doc, string newFileName)
        {
            string fullName = null;
            // An unsaved document has an empty Path, so the name is used as given; otherwise it is
            // resolved against the document's full path, e.g. Docs\a.docx with b.docx gives
            // Docs\b.docx.
            if (string.IsNullOrEmpty(doc.Path))
            {
                fullName = newFileName;
            }
            else
            {
                var path = new Uri(new Uri(doc.FullName), newFileName);
                fullName = path.GetFilePath();
            }

            // The Save As dialog's Name property is not on the Dialog interface, so it is set
            // below through late-bound InvokeMember on the COM object.
            var dialog = doc.Application.Dialogs[WdWordDialog.wdDialogFileSaveAs];

            // то же самое, но без VSTO:  doc.Application.Dialogs[WdWordDialog.wdDialogFileSaveAs].
            // Probably, stub VSTO-generated assemblies are not quite identical to real Word 2007/2010/..

            dialog.GetType().InvokeMember("Name", BindingFlags.Public | BindingFlags.Instance | BindingFlags.SetProperty,
                                          null, dialog, new object[] {fullName});

            // Show displays the dialog with the name filled in; whether and where to save is left
            // to the user.
            dialog.Show(ref Declarations.MISSING);
        }


        /// <summary>
        /// Returns current selected text.
        /// If the selection is empty, attempts to determine the current word. If the current word is not empty, returns it, else returns null.
        /// </summary>
        /// <param name="application"></param>
        /// <returns></returns>
        public static Range GetCurrentTextRange(Microsoft.Office.Interop.Word.Application application)
        {
            Range range = application.Selection.Range;

            if (string.IsNullOrEmpty(range.Text))
            {
                // With an empty selection, a separate range at the caret is built and its start
                // moved back one word, e.g. a caret right after "term" yields "term", while a
                // caret after "term " yields text ending in a space and so null.
                range = application.ActiveDocument.Range(range.Start, range.End);
                range.MoveStart(WdUnits.wdWord, -1);

                CollapseRangeOutOfEndControlSymbols(range);

                string currentWordText = range.Text;

                if (!string.IsNullOrEmpty(currentWordText))
                {
                    if (!EndsWithCompletionListSymbol(currentWordText))
                        return range;
                }
            }
            else
            {
                // A non-empty selection counts only if it holds something besides whitespace.
                if (range.Text.Trim().Length > 0)
                    return range;
            }
            return null;
        }


        public static bool EndsWithCompletionListSymbol(string sourceText)
        {
            if (string.IsNullOrEmpty(sourceText))
                return false;

            // Only the last character is tested against the whitespace and punctuation set of
            // checkCompletionListSymbolRegex; null or empty text gives false.
            return checkCompletionListSymbolRegex.IsMatch(sourceText.Substring(sourceText.Length - 1, 1));
        }


        public static bool TryGetPrevBookmark(Range range, Func<Bookmark, bool> filter, out Bookmark bookmark)
        {
            // Mutates the passed range: if it holds bookmarks its end is collapsed to its start,
            // then its start is moved to the document start.
            if (range.Bookmarks.Count > 0)
            {
                range.End = range.Start;
            }
            range.Start = 0;

            // Bookmarks are visited from the last index down to the first, and the first one the
            // filter accepts is returned.
            for (int i = range.Bookmarks.Count;
                 i > 0;
                 --i)
            {
                // ReSharper disable once RedundantAssignment
                bookmark = range.Bookmarks.Get(i);
                if (filter(bookmark))
                    return true;
            }

            bookmark = null;
            return false;
        }


        public static bool TryGetNextBookmark(Range range, Func<Bookmark, bool> filter, out Bookmark bookmark)
        {
            // Bookmarks starting before the original range end are skipped so that ones
            // overlapping the original range do not count.
            int originalEnd = range.End;

            // The range is mutated to span from its old end to the end of the document; Count is
            // read once before the loop.
            range.Start = range.End;
            range.End = range.Document.Content.End;

            for (int count = range.Bookmarks.Count,
                     i = 1;
                 i <= count;
                 ++i)
            {
                // ReSharper disable once RedundantAssignment
                bookmark = range.Bookmarks.Get(i);

                if (bookmark.Start < originalEnd)
                    continue;

                if (filter(bookmark))
                    return true;
            }

            bookmark = null;
            return false;
        }


        private static readonly Regex checkCompletionListSymbolRegex =
            new Regex(@"[\s\{\}\[\]()\.\,\:\;\+\-\*\/\%\&\|\^\!\~\=\<\>?@#'""\\]+",
                      RegexOptions.Compiled | RegexOptions.IgnoreCase);

        private static readonly Regex endsWithTrimmableSymbolRegex = new Regex(@"^.+[\r\n\a\s]$",
                                                                               RegexOptions.Compiled |
                                                                               RegexOptions.Multiline);

        private static readonly Regex startsWithTrimmableSymbolRegex = new Regex(@"^[\r\n\a\s].+$",
                                                                                 RegexOptions.Compiled |
                                                                                 RegexOptions.Multiline);

        /// <summary>
        /// Group 1 is the shortest middle part left after stripping characters that are not word
        /// characters, parentheses or brackets from both ends.
        /// </summary>
        private static readonly Regex ignoreSymbolsAtDescriptionEndsRegex = new Regex(@"^[^\w\(\)\[\]]*(.+?)[^\w\(\)\[\]]*$", RegexOptions.Compiled | RegexOptions.Multiline);

        private static readonly Regex notWordRegex = new Regex(@"^[^\w\(\)\[\]]+", RegexOptions.Compiled | RegexOptions.Multiline);
    } // End Of Class
}
