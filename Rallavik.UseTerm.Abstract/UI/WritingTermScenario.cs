/*
 * Couples a text box with a term list so that the two stay in step. Typing a prefix looks up a
 * term through TrySelectTermByPrefix and fills in the rest of its name with that completion
 * selected. Up, Down, Page Up and Page Down in the box move the list selection and copy the term
 * name into the box. The class reaches the UI only through its public delegate fields, which the
 * host sets. TextChanged and TermsSelectionChanged return early while myChange.Inside holds, which
 * is how they tell the class's own updates, made inside myChange.Dive, apart from the user's.
 * Between events, writeAndSelectMode and lastSelectionStartOnTextChange carry the state that
 * decides whether an edit should autocomplete.
 */
using System;
using System.Windows.Forms;
using Rallavik.UseTerm.Common.Utils;

namespace Rallavik.UseTerm.Abstract.UI {
  public class WritingTermScenario {
    /// <summary>
    /// Set after a Backspace in write-and-select mode. It lets WriteAndSelectMode still hold on the
    /// TextChanged that follows, even though the text then has no selection.
    /// </summary>
    private AutoResetValue<bool> writeAndSelectMode = new AutoResetValue<bool>();

    public event Action<TermViewItem> SelectedTermChanged;

    /// <summary>
    /// Hooks into the host's text box and term list. The host must assign each one this class
    /// calls, because each is invoked without a null check.
    /// </summary>
    public Action SetFocusOnTextbox;
    public Action<bool> HideSelectionInTextbox;
    public Func<string> GetText;
    public Action<string> SetText;
    public Func<int> GetSelectionStart;
    public Func<int> GetSelectionLength;
    public Action<int, int> SetSelection;
    public Action<bool> SelectNextPrevTerm;
    public Action<bool> SelectPageNextPrevTerm;
    public Func<string, TermViewItem> TrySelectTermByPrefix;
    public Func<TermViewItem> DeselectAnyTermOfMyLevel;
    public Func<TermViewItem, string> GetTermName;
    public TryGetSelectedTerm TryGetSelectedItemInTerms;
    public Func<bool> OnEnter;
    public Func<bool> OnShiftEnter;

    /// <summary>
    /// Null when the text box is empty, even if the list still has a selection, so a cleared box
    /// reads as no term chosen.
    /// </summary>
    public TermViewItem SelectedTermItem {
      get {
        TermViewItem term;
        return (TryGetSelectedItemInTerms(out term) && !String.IsNullOrEmpty(GetText()))
          ? term
          : null;
      }
    }

    private ActionScope myChange = new ActionScope();
    /// <summary>
    /// The caret position, recorded after each text change and before each selection the class sets
    /// itself. WriteAndSelectMode compares against it to detect one character typed at the end.
    /// </summary>
    private int lastSelectionStartOnTextChange;

    /// <summary>
    /// Runs inside myChange, so the text and selection set here do not come back through
    /// TextChanged or TermsSelectionChanged as user edits.
    /// </summary>
    public void TextboxKeyDown(KeyEventArgs args) {
      var selectedTermChanged = false;
      myChange.Dive(delegate {
        switch(args.KeyCode) {
          case Keys.Up: SelectNextPrevTerm(/*next=*/false); selectedTermChanged = true; break;
          case Keys.Down: SelectNextPrevTerm(/*next=*/true); selectedTermChanged = true; break;
          case Keys.PageUp: SelectPageNextPrevTerm(/*next=*/false); selectedTermChanged = true; break;
          case Keys.PageDown: SelectPageNextPrevTerm(/*next=*/true); selectedTermChanged = true; break;
          case Keys.Back:
            if (WriteAndSelectMode) {
              var selectionStart = GetSelectionStart();
              // Widens the selection to start one character further left, so the key's own
              // handling deletes the last typed letter together with the completion. For example,
              // with "ap" typed and "ple" selected (start 2), the selection starts at 1, leaving
              // "a".
              if (selectionStart > 0)
                SetSelectionInternal(selectionStart - 1, GetText().Length);
              writeAndSelectMode.Value = true;
            }
            break;
          case Keys.Left:
          case Keys.Right:
            // Without Shift, an autocomplete selection collapses to a caret at its start, which
            // accepts the typed prefix. Handled stays false, so the caret then moves as usual.
            if (!args.Shift && GetSelectionLength() > 0) {
              var selectionStart = GetSelectionStart();
              if (selectionStart > 0)
                SetSelectionInternal(selectionStart, 0);
            }
            break;
          case Keys.End: break;
          case Keys.Home: break;
        }
        // After a list move, the box shows the new term name with the user's casing kept for the
        // typed prefix. Handled stops the text box from also acting on the key.
        if (selectedTermChanged) {
          TermViewItem term;
          var termText = TryGetSelectedItemInTerms(out term) ? GetTermName(term) : "";
          SetTextPreserveSelection(termText);
          OnSelectedTermChanged(term);
          args.Handled = true;
        }
      });
    }

    /// <summary>
    /// A character typed while the list has focus starts a new prefix with the caret after it, then
    /// moves focus to the text box. Backspace clears the text and deselects.
    /// </summary>
    public void TermsKeyPress(KeyPressEventArgs args) {
      if (IsActive) {
        if (!Char.IsControl(args.KeyChar)) {
          SetTextPrefixAndSyncSelectedTerm(args.KeyChar.ToString(), selectionStart: 1);
          SetFocusOnTextbox();
          args.Handled = true;
        } else if (args.KeyChar == '\b') {
          SetTextPrefixAndSyncSelectedTerm("", selectionStart: 0);
          SetFocusOnTextbox();
          args.Handled = true;
        }
      }
    }

    public bool IsActive {
      get { return isActive; }
      set {
        isActive = value;
        // The text box shows its selection only while the scenario is active.
        HideSelectionInTextbox(!isActive);
      }
    }
    private bool isActive;

    /// <summary>
    /// Caret keys pressed in the list are handed to the text box by focusing it and resending the
    /// key.
    /// </summary>
    public void TermsKeyDown(KeyEventArgs args) {
      if (IsActive) {
        var keyOfInterest = false;
        switch(args.KeyCode) {
          case Keys.End: keyOfInterest = true; break;
          case Keys.Home: keyOfInterest = true; break;
          case Keys.Left: keyOfInterest = true; break;
          case Keys.Right: keyOfInterest = true; break;
        }
        if (keyOfInterest) {
          SetFocusOnTextbox();
          UIRoutines.SendWaitKey(args.KeyCode, args.KeyData);
          args.Handled = true;
        }
      }
    }

    public void TextChanged() {
      // Only user edits made in write-and-select mode are resynced. The text before the caret
      // becomes the prefix, and if no term matches, the text is left as typed.
      if (!myChange.Inside && WriteAndSelectMode) {
        var fullText = GetText() ?? ""; // GetText() may return a phrase with selection
        var selectionStart = GetSelectionStart();
        var textPrefix = fullText.Substring(0, selectionStart);
        SetTextPrefixAndSyncSelectedTerm(textPrefix, selectionStart, skipSettingIfTermNotFound: true);
      }
      // Recorded on every change, including the class's own, so the next WriteAndSelectMode check
      // can tell whether exactly one character was added.
      lastSelectionStartOnTextChange = GetSelectionStart();
    }

    protected bool WriteAndSelectMode {
      get {
        var selectionStart = GetSelectionStart();
        // True when the box is empty, has a selection, or follows a Backspace. It is also true
        // when the caret is at the end, one past its position at the last change. For example,
        // "ap" with the caret at 2, then "p" is typed: the caret is at 3, which equals the length
        // 3 and 2+1, so autocomplete runs.
        return !(!string.IsNullOrEmpty(GetText()) && GetSelectionLength() <= 0 && !writeAndSelectMode.Value) ||
               selectionStart == GetText().Length && selectionStart == lastSelectionStartOnTextChange + 1;
      }
    }

    public void TermsSelectionChanged() {
      if (myChange.Inside)
        return;
      myChange.Dive(delegate {
        TermViewItem term;
        var termText = TryGetSelectedItemInTerms(out term) ? GetTermName(term) : "";
        // When active, the whole term name is selected so that typing replaces it. When inactive,
        // the text is updated only if it differs, which keeps the user's casing and caret.
        if (IsActive) {
          SetText(termText);
          SetSelectionInternal(0, termText.Length);
        } else if (termText != GetText())
          SetTextPreserveSelection(termText);
        OnSelectedTermChanged(term);
      });
    }

    protected virtual void OnSelectedTermChanged(TermViewItem obj) {
      if (SelectedTermChanged != null)
        SelectedTermChanged(obj);
    }

    private void SetTextPreserveSelection(string text) {
      var selectionStart = GetSelectionStart();
      var oldText = GetText();
      // If the old text before the caret matches the new text ignoring case, that part keeps the
      // old casing. For example, old "APp" with the caret at 2 and new "apple" gives "APple", with
      // "ple" selected from 2.
      if (text.Length > 0 && text.Length >= selectionStart && selectionStart > 0 && selectionStart < oldText.Length) {
        var textFromStart = oldText.Substring(0, selectionStart);
        if (textFromStart.ToLowerInvariant() ==
            text.Substring(0, selectionStart).ToLowerInvariant())
        {
          text = textFromStart + (text.Length > selectionStart ? text.Substring(selectionStart) : string.Empty);
        }
      }
      SetText(text);
      SetSelectionInternal(selectionStart, text.Length);
    }

    public void SetTextPrefixInitially(string textPrefix) {
      myChange.Dive(delegate {
        if (string.IsNullOrEmpty(textPrefix))
          SetText(textPrefix);
        else
          SetTextPrefixAndSyncSelectedTerm(textPrefix, selectionStart: textPrefix.Length);
      });
    }

    /// <summary>
    /// An empty prefix clears the box and deselects, and reports the term that was deselected.
    /// Otherwise the matched name past selectionStart is appended and selected. For example, prefix
    /// "ap", selectionStart 2 and term "apple" set "apple" with "ple" selected.
    /// </summary>
    private void SetTextPrefixAndSyncSelectedTerm(string textPrefix, int selectionStart, bool skipSettingIfTermNotFound = false) {
      myChange.Dive(delegate {
        if (string.IsNullOrEmpty(textPrefix)) {
          var oldSelectedTerm = DeselectAnyTermOfMyLevel();
          SetText(textPrefix);
          OnSelectedTermChanged(oldSelectedTerm);
          return;
        }
        var term = TrySelectTermByPrefix(textPrefix);
        if (term != null) {
          textPrefix += GetTermName(term).Substring(selectionStart);
          SetText(textPrefix);
          SetSelectionInternal(selectionStart, GetTermName(term).Length);
        } else if (!skipSettingIfTermNotFound) {
          SetText(textPrefix);
          SetSelectionInternal(textPrefix.Length, 0);
        }
        OnSelectedTermChanged(term);
      });
    }

    private void TrySetSelection(int idx, int length = 0) {
      var textLength = GetText().Length;
      if (textLength > 0) {
        if (idx >= textLength)
          idx = textLength - 1;
        else if (idx < 0)
          idx = 0;
        SetSelectionInternal(idx, length);
      }
    }

    /// <summary>
    /// Records the caret before moving it, so a selection set here counts as the last known
    /// position for WriteAndSelectMode.
    /// </summary>
    private void SetSelectionInternal(int selectionStart, int selectionLength) {
      lastSelectionStartOnTextChange = GetSelectionStart();
      SetSelection(selectionStart, selectionLength);
    }
  }
}
