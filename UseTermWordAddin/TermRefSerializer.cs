using System;
using Rallavik.UseTerm.Abstract;
using UseTermWordAddin.Utils;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin
{
    /// <summary>
    /// Writes references to terms: hyperlinks to the term's document with the term id as the
    /// sub-address, the same form that TryParseUriToTerm reads back.
    /// </summary>
    public class TermRefSerializer
    {
        private const int ScreenTipLength = 255;

        /// <summary>
        /// Replaces the range with text, linked to the term; with withDescription the term's
        /// description becomes the link's tip.
        /// </summary>
        public void InsertHyperlinkToTerm(Word.Range range, Term term, string text, bool withDescription)
        {
            object address = term.Location.ToString();
            object subAddress = term.Id;
            object screenTip = withDescription ? StringUtils.Restrain(term.Description, ScreenTipLength) : Type.Missing;
            object textToDisplay = text;
            object target = Type.Missing;
            range.Document.Hyperlinks.Add(range, ref address, ref subAddress, ref screenTip, ref textToDisplay, ref target);
        }

        public void SetDescription(Word.Hyperlink link, Term term)
        {
            link.ScreenTip = StringUtils.Restrain(term.Description, ScreenTipLength);
        }
    }
}
