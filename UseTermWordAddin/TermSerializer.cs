/*
 * Turns Word bookmarks whose names start with "t_" into term objects and creates such bookmarks
 * from the current selection. A bookmark name may end in "_digits", which gives the term's level:
 * level 0 is a parent term, and a higher level is linked to the nearest parent term above it. A
 * description is built from the rest of the term's sentence, then from the following cells of its
 * table row or, failing those, from the next paragraph. Deleting bookmarks runs as a chain of
 * delayed actions, one per bookmark.
 */
using NLog;
using Rallavik.UseTerm.Abstract.ControlFlow;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Microsoft.Office.Interop.Word;
using Rallavik.UseTerm.Framework.DesignByContract;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using UseTermWordAddin.Utils;

namespace UseTermWordAddin {
	public class TermSerializer {
		/// <summary>
		/// Names made by GenerateBookmarkName show the rule: "t_" plus 32 hex digits has no
		/// underscore after the prefix, so it fails and is level 0, while the same name with "_1"
		/// gives level "1".
		/// </summary>
		private static readonly Regex termLevelRegex = new Regex(@"^(t_\w+)(_(?<level>\d+))", RegexOptions.IgnoreCase | RegexOptions.Compiled);

		/// <summary>
		/// Multiline ^ and $ break only at \n, so text that contains or ends with a \r paragraph
		/// mark or the \a of a table cell mark fails, and a plain run of two or more characters
		/// passes.
		/// </summary>
		private static readonly Regex isSelectionTextSuitableForInsertingTermRegex = new Regex(@"^[^\r\n\a]{2,}$", RegexOptions.Multiline | RegexOptions.Compiled);

		private static NLog.Logger logger = LogManager.GetCurrentClassLogger();

		public const string TermIdPrefix = "t_";

		public const string TermIdParentSuffix = "_";

		/// <summary>
		/// A bookmark with the prefix but blank text is not treated as a term.
		/// </summary>
		public bool IsTerm(Bookmark bookmark) =>
			bookmark.Name.StartsWith(TermIdPrefix) && !string.IsNullOrWhiteSpace(bookmark.Range.Text);

		public bool IsParentTerm(Bookmark bookmark) =>
			IsTerm(bookmark) && GetLevel(bookmark.Name) == 0;

		/// <summary>
		/// The caller passes the last parent term it met above; a sub-term without one is logged
		/// and kept with a null ParentId.
		/// </summary>
		public Rallavik.UseTerm.Abstract.Term ParseTerm(Location location, Bookmark bookmark, Rallavik.UseTerm.Abstract.Term lastParentTermAbove) {
			int level = GetLevel(bookmark.Name);
			if (level > 0 && lastParentTermAbove == null) {
				logger.Warn("Term with non-zero level but without parent is found. Term id: {0}. Location: {1}.", bookmark.Name, location);
			}
			return new Rallavik.UseTerm.Abstract.TermObject() {
				Id = bookmark.Name,
				ParentId = level > 0 && lastParentTermAbove != null ? lastParentTermAbove.Id : null,
				Name = bookmark.Range.Text,
				Level = level,
				Location = location,
				Description = TryGetTermDescription(bookmark),
			};
		}

		public bool IsSelectionTextSuitableForInsertingTerm(Selection selection) =>
			selection != null && selection.Text != null && isSelectionTextSuitableForInsertingTermRegex.IsMatch(selection.Text);

		public bool TryGetParentTermBookmarkAbove(Range range, out Bookmark bookmark) =>
			WordRoutines.TryGetPrevBookmark(range, IsParentTerm, out bookmark);

		public bool TryGetTermBookmarkAbove(Range range, out Bookmark bookmark) =>
			WordRoutines.TryGetPrevBookmark(range, IsTerm, out bookmark);

		public bool TryGetTermBookmarkBelow(Range range, out Bookmark bookmark) =>
			WordRoutines.TryGetNextBookmark(range, IsTerm, out bookmark);

		public Bookmark MakeSelectionATerm(Selection selection) {
			return MakeSelectionATerm(selection, GetOrCreateTermStyle(selection.Document), GenerateBookmarkName(level: 0));
		}

		public Bookmark MakeSelectionASubTerm(Selection selection) {
			Bookmark parentBookmark;
			// A sub-term needs a parent term bookmark somewhere above the selection, otherwise the
			// precondition fails before anything is changed.
			Preconditions.Ensure(TryGetParentTermBookmarkAbove(selection.Range, out parentBookmark), "TryGetParentTermBookmarkAbove(selection.Range, out parentBookmark)");
			string bookmarkName = GenerateBookmarkName(level: 1);
			return MakeSelectionATerm(selection, GetOrCreateSubTermStyle(selection.Document), bookmarkName);
		}

		/// <summary>
		/// Always a new unique id; level 1 turns "t_" plus 32 hex digits into the same with "_1"
		/// appended.
		/// </summary>
		string GenerateBookmarkName(int level) =>
			TermIdPrefix + Guid.NewGuid().ToString("N") + (level > 0 ? "_" + level : null);

		Bookmark MakeSelectionATerm(Selection selection, Microsoft.Office.Interop.Word.Style style, string bookmarkName) {
			var doc = selection.Document;

			var r = selection.Range;
			// The style and the bookmark both cover the trimmed range, not the raw selection.
			WordRoutines.TrimRange(r);

			WordRoutines.Pass(x => r.Style = x, style);

			// Bookmarks.Add takes its range as a ref object, hence the boxing.
			object range = r;
			return doc.Bookmarks.Add(bookmarkName, ref range);
		}

		int GetLevel(string bookmarkName) {
			var match = termLevelRegex.Match(bookmarkName);
			// A name without a numeric level suffix matches nothing, so it counts as level 0, which
			// is a parent term.
			return match.Success ? int.Parse(match.Groups["level"].Value) : 0;
		}

		public void DeleteTermBookmarks(Bookmark[] bookmarks, Action callback = null) {
			ExecuteWithDelay.Do(DeleteTermBookmarksActions(bookmarks), TimeSpan.FromMilliseconds(25), callback);
		}

		/// <summary>
		/// Lazy: each bookmark is selected only when the sequence reaches it, and its action
		/// deletes it only if the selection still starts at the recorded position when the action
		/// runs.
		/// </summary>
		IEnumerable<Action> DeleteTermBookmarksActions(IEnumerable<Bookmark> bookmarks) {
			foreach (var _b in bookmarks) {
				var b = _b;
				var app = b.Application;
				b.Range.Select();
				int selectedPos = b.Range.Start;
				yield return () => {
					Selection sc = b.Application.Selection;
					if (selectedPos == sc.Start) {
						app.Selection.ClearCharacterStyle();
						b.Delete();
					}
				};
				// Runs when the next action is requested; if the selection has moved by then, the
				// remaining bookmarks are left alone.
				if (selectedPos != app.Selection.Start) {
					yield break;
				}
			}
		}

		/// <summary>
		/// Each part is added through AddStringWithDot with a limit of 512, and the table row is
		/// tried before the next paragraph in both branches.
		/// </summary>
		public string TryGetTermDescription(Bookmark bookmark) {
			bool limitReached = false;
			var sb = new StringBuilder();

			string desc = TryGetTermDescription_EndOfSentence(bookmark);
			if (desc != null) {
				sb.AddStringWithDot(desc, ref limitReached, 512);

				if (!TryAddTermDescriptionFromNextCells(bookmark, sb, ref limitReached)) {
					desc = TryGetTermDescription_NextParagraph(bookmark);
					sb.AddStringWithDot(desc, ref limitReached, 512);
				}
			} else {
				if (!TryAddTermDescriptionFromNextCells(bookmark, sb, ref limitReached)) {
					desc = TryGetTermDescription_NextParagraph(bookmark);
					sb.AddStringWithDot(desc, ref limitReached, 512);
				}
			}
			// Paragraph breaks inside the gathered text become sentence separators.
			return sb.Replace("\r\n", ". ").ToString();
		}

		string TryGetTermDescription_EndOfSentence(Bookmark bookmark) {
			var range = bookmark.Range;
			var start = range.Start;
			var text = range.Text;
			// Expand returns how many characters were added, so a sentence that adds two or fewer
			// gives no description.
			if (range.Expand(Unit: WdUnits.wdSentence) > 2) {
				// Only when bookmark in in first positions in a sentence
				range.Start = start;
				var sentenceText = range.Text;
				// Example: term "API" in "API is an interface." has length 3, so the text from
				// index 4, "is an interface.", is used after trimming.
				if (sentenceText.Length > text.Length + 1) {
					sentenceText = range.Text.Substring(text.Length + 1);
					return sentenceText.TrimText();
				}
			}
			return null;
		}

		bool TryAddTermDescriptionFromNextCells(Bookmark bookmark, StringBuilder addTo, ref bool limitReached) {
			bool found = false;
			var range = bookmark.Range;
			if (range.Tables.Count > 0) {
				var cells = range.Cells;
				if (cells.Count > 0) {
					// Cells are 1-based; the walk follows Next only while it stays in the term's
					// own row.
					var cell = cells[1];
					var rowIndex = cell.RowIndex;
					cell = cell.Next;
					for (; cell != null && cell.RowIndex == rowIndex && !limitReached; cell = cell.Next) {
						var text = cell.Range.Text.TrimText();
						if (text != null) {
							found = true;
							addTo.AddStringWithDot(text, ref limitReached, 512);
						}
					}
				}
			}
			return found;
		}

		/// <summary>
		/// Any failure of the Word call is swallowed and gives null, the same as having no next
		/// paragraph.
		/// </summary>
		string TryGetTermDescription_NextParagraph(Bookmark bookmark) {
			var range = bookmark.Range;
			object unit = WdUnits.wdParagraph;
			try {
				object missing = Type.Missing;
				range = range.Next(ref unit, ref missing);
				if (range != null) {
					return range.Text.TrimText();
				}
			} catch (Exception) {
			}
			return null;
		}

		/// <summary>
		/// Looked up by name first, so an existing "Term" style keeps its formatting; only a new
		/// one is made a bold character style.
		/// </summary>
		public Microsoft.Office.Interop.Word.Style GetOrCreateTermStyle(Document doc) {
			var style = WordRoutines.TryGetStyle(doc, "Term");
			if (style == null) {
				style = doc.Styles.Add("Term", WdStyleType.wdStyleTypeCharacter);
				style.Font.Bold = 1;
			}
			return style;
		}

		public Microsoft.Office.Interop.Word.Style GetOrCreateSubTermStyle(Document doc) {
			var style = WordRoutines.TryGetStyle(doc, "Subterm");
			if (style == null) {
				style = doc.Styles.Add("Subterm", WdStyleType.wdStyleTypeCharacter);
				style.Font.Bold = 1;
			}
			return style;
		}
	}
}
