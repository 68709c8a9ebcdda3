/*
 * Lets the user pick a term, or a sub-term under a parent term, from a list loaded for the chosen
 * search scope, and hands the choice back through callbacks. Two WritingTermScenario instances,
 * each bound to its own textbox, share the one terms ListView and get every key and selection
 * event from it. The ActiveScenario property decides which one drives Enter, the insert button
 * colours and the details pane. ShowAndTrySelect stores the callbacks, shows the form, reselects
 * the scope when needed and seeds the typed prefix. The insert commands fill ResultSelectedTerm
 * and ResultSelectedText and call CommitSelection, which hides the form and reports the result.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.Commands;
using Rallavik.UseTerm.Abstract.ControlFlow;
using Rallavik.UseTerm.Abstract.Settings;
using Rallavik.UseTerm.Abstract.UI.FormManagement;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Framework.DesignByContract;
using NLog;
using resources = Rallavik.UseTerm.Abstract.Properties.Resources;

namespace Rallavik.UseTerm.Abstract.UI
{
    public partial class SelectTermForm : Form
    {
        /// <summary>
        /// Turns the selected scope into the TermProvider whose terms LoadTerms puts in the list.
        /// </summary>
        private readonly TermProviderProvider termProviderProvider;

        /// <summary>
        /// Keeps the last sought scope key, read and written through LastSoughtScopeKey.
        /// </summary>
        private readonly CurrentUsageContextSettings settings;

        /// <summary>
        /// Its Current context is recorded after each load and compared in ShowAndTrySelect to
        /// decide whether the scope must be selected again.
        /// </summary>
        private readonly UsageContextProvider usageContextProvider;

        /// <summary>
        /// Both scenarios work on the same terms list; each one reads and writes only its own
        /// textbox through the delegates set in the constructor.
        /// </summary>
        private WritingTermScenario writingTermScenario;

        private WritingTermScenario writingSubTermScenario;
        
        /// <summary>
        /// Assign only through ActiveScenario, so the IsActive flags, the details pane and the
        /// button colours stay in step with it.
        /// </summary>
        private WritingTermScenario activeScenario;

        /// <summary>
        /// The four insert commands each depend on a condition from the conditions list, so
        /// RunIfCan does nothing while no suitable row is selected.
        /// </summary>
        private ActionCommand insertSubTermCommand;

        private ActionCommand insertTermCommand;

        private ActionCommand insertTermLowerCaseCommand;

        private ActionCommand insertSubTermLowerCaseCommand;

        /// <summary>
        /// Raises SelectedIndexChanged for the list, which both scenarios and the details pane
        /// follow; the scenarios also clear the selection through it.
        /// </summary>
        private ListViewSelectionBehaviour termsSelectionBehaviour;

        private ExecuteUIWithDelay executeUIWithDelay;

        /// <summary>
        /// Set by an insert command just before CommitSelection and reset to null in
        /// ShowAndTrySelect; a null value makes CommitSelection call onCancel.
        /// </summary>
        protected Term ResultSelectedTerm { get; set; }

        /// <summary>
        /// The textbox text, trimmed and possibly lower-cased, that goes to the callback together
        /// with the term.
        /// </summary>
        protected String ResultSelectedText { get; set; }

        protected String StartTextPrefix { get; set; }

        /// <summary>
        /// Both callbacks are replaced on every ShowAndTrySelect call, so each showing reports only
        /// to its latest caller.
        /// </summary>
        protected Action<Term, string> onSelectedTermAndText;

        protected Action onCancel;

        /// <summary>
        /// Not cached in a field; every get and set goes through settings.
        /// </summary>
        protected string LastSoughtScopeKey
        {
            get { return settings.GetLastSoughtScopeKey(); }
            set { settings.SetLastSoughtScopeKey(value); }
        }

        /// <summary>
        /// Usage context in force at the last completed LoadTerms; it stays null until the first
        /// load.
        /// </summary>
        private UsageContext lastSoughtScopeContext;

        protected WritingTermScenario ActiveScenario
        {
            get
            {
                return activeScenario;
            }
            set
            {
                // The IsActive flags are set before the sync calls because
                // SyncTermDetailsWithSelection and SyncInsertButtonsColor read them.
                Preconditions.NotNull(value, "value");
                writingTermScenario.IsActive = value == writingTermScenario;
                writingSubTermScenario.IsActive = value == writingSubTermScenario;
                activeScenario = value;
                SyncTermDetailsWithSelection();
                SyncInsertButtonsColor();
            }
        }

        public SelectTermForm(TermProviderProvider termProviderProvider, CurrentUsageContextSettings settings,
            UsageContextProvider usageContextProvider)
        {
            // Runs before the precondition checks, so the behaviour is attached even if a check
            // then throws.
            FormActivationBehaviour.Attach(this);
            Preconditions.NotNull(termProviderProvider, "termProviderProvider");
            Preconditions.NotNull(settings, "settings");
            Preconditions.NotNull(usageContextProvider, "usageContextProvider");

            this.termProviderProvider = termProviderProvider;
            this.settings = settings;
            this.usageContextProvider = usageContextProvider;

            // Must come before anything below, which uses the controls and components it creates.
            InitializeComponent();

            // These keys are set here because the designer sets none for the columns or the status
            // label; the ResourceManager is assigned after all keys, replacing the null from the
            // designer.
            multilingualExtenderProvider1.SetResourceKey(TermColumn, "UI_Term");
            multilingualExtenderProvider1.SetResourceKey(SubTermColumn, "UI_SubTermColumn_Text");
            multilingualExtenderProvider1.SetResourceKey(DocNameColumn, "UI_Document");
            multilingualExtenderProvider1.SetResourceKey(LocationColumn, "UI_Location");
            multilingualExtenderProvider1.SetResourceKey(toolStripStatusLabel1, "UI_SelectTermFormStatus");
            multilingualExtenderProvider1.ResourceManager = resources.ResourceManager;
                        
            executeUIWithDelay = new ExecuteUIWithDelay(timer1);
            termsSelectionBehaviour = ListViewSelectionBehaviour.Attach(terms);
            
            // The term scenario matches rows by their Name; a top-level term has no level above
            // it, so deselecting simply clears the selection and returns null.
            writingTermScenario = new WritingTermScenario
            {
                GetTermName = item => item.Name ?? string.Empty,
                GetSelectionStart = () => termTextBox.SelectionStart,
                GetSelectionLength = () => termTextBox.SelectionLength,
                SetSelection = (start, length) => termTextBox.Select(start, length),
                GetText = () => termTextBox.Text,
                SetText = v => termTextBox.Text = v,
                HideSelectionInTextbox = v => termTextBox.HideSelection = v,
                SetFocusOnTextbox = () => termTextBox.Focus(),
                TryGetSelectedItemInTerms = TryGetSelectedTerm,
                TrySelectTermByPrefix = TrySelectTermByPrefix,
                SelectNextPrevTerm = SelectNextPrevTerm,
                SelectPageNextPrevTerm = SelectPageNextPrevTerm,
                DeselectAnyTermOfMyLevel = () =>
                {
                    termsSelectionBehaviour.SelectedItemsClear();
                    return null;
                },
                OnEnter = () => insertTermCommand.RunIfCan(),
                OnShiftEnter = () => insertTermLowerCaseCommand.RunIfCan()
            };
            // The term scenario's handlers are added before the sub-term scenario's, so for each
            // list event it runs first.
            termTextBox.TextChanged += (sender, args) => writingTermScenario.TextChanged();
            termTextBox.KeyDown += (sender, args) => writingTermScenario.TextboxKeyDown(args);
            terms.KeyPress += (sender, args) => writingTermScenario.TermsKeyPress(args);
            terms.KeyDown += (sender, args) => writingTermScenario.TermsKeyDown(args);
            termsSelectionBehaviour.SelectedIndexChanged += (sender, args) => writingTermScenario.TermsSelectionChanged();

            // Inserting a term needs a selected row; the condition is invalidated whenever the
            // scenario's selected item changes, so it is evaluated again.
            var mayInsertTermCondition = conditions.AddNew(() => writingTermScenario.SelectedTermItem != null);
            writingTermScenario.SelectedTermChanged += item => mayInsertTermCondition.Invalidate();

            // Inserts the row's Term, not its ChildTerm, with the typed text trimmed.
            insertTermCommand = new ActionCommand(() =>
            {
                ResultSelectedTerm = writingTermScenario.SelectedTermItem.Term;
                ResultSelectedText = writingTermScenario.GetText().Trim();
                CommitSelection();
            }, mayInsertTermCondition);

            // Shift+Enter variant: typed "  Apple " is sent as "apple".
            insertTermLowerCaseCommand = new ActionCommand(() =>
            {
                ResultSelectedTerm = writingTermScenario.SelectedTermItem.Term;
                ResultSelectedText = writingTermScenario.GetText().Trim().ToLowerInvariant();
                CommitSelection();
            }, mayInsertTermCondition);

            // Binds the insert button to the command; the ButtonCommand object is not kept in a
            // field.
            new ButtonCommand(insertTerm, insertTermCommand);


            // The sub-term scenario matches rows by ChildName and depends on a parent row already
            // being selected.
            writingSubTermScenario = new WritingTermScenario
            {
                GetTermName = item => (item.ChildName) ?? String.Empty,
                GetSelectionStart = () => subtermTextBox.SelectionStart,
                GetSelectionLength = () => subtermTextBox.SelectionLength,
                SetSelection = (start, length) => subtermTextBox.Select(start, length),
                GetText = () => subtermTextBox.Text,
                SetText = v => subtermTextBox.Text = v,
                HideSelectionInTextbox = v => subtermTextBox.HideSelection = v,
                SetFocusOnTextbox = () => subtermTextBox.Focus(),
                TryGetSelectedItemInTerms = TryGetSelectedTerm,
                TrySelectTermByPrefix = s =>
                {
                    // The list's first column holds the composed parent and child text, so the
                    // typed sub-term prefix is composed with the selected row's Name before the
                    // prefix search; with nothing selected there is no parent to search under.
                    TermViewItem selectedTerm;
                    if (TryGetSelectedTerm(out selectedTerm))
                    {
                        return TrySelectTermByPrefix(TermViewItem.ComposeText(selectedTerm.Name, s));
                    }
                    else
                    {
                        return null;
                    }
                },
                SelectNextPrevTerm = SelectNextPrevTerm,
                SelectPageNextPrevTerm = SelectPageNextPrevTerm,
                DeselectAnyTermOfMyLevel = () =>
                {
                    TermViewItem selectedTerm;
                    if (TryGetSelectedTerm(out selectedTerm))
                    {
                        TermViewItem parentTerm;
                        if (TryGetParentTerm(selectedTerm, out parentTerm))
                        {
                            TrySelectTerm(parentTerm);
                            return parentTerm;
                        }
                        else
                        {
                            return selectedTerm;
                        }
                    }
                    else
                    {
                        termsSelectionBehaviour.SelectedItemsClear();
                        return null;
                    }
                },
                OnEnter = () => insertSubTermCommand.RunIfCan(),
                OnShiftEnter = () => insertSubTermLowerCaseCommand.RunIfCan(),
            };
            subtermTextBox.TextChanged += (sender, args) => writingSubTermScenario.TextChanged();
            subtermTextBox.KeyDown += (sender, args) => writingSubTermScenario.TextboxKeyDown(args);
            terms.KeyPress += (sender, args) => writingSubTermScenario.TermsKeyPress(args);
            terms.KeyDown += (sender, args) => writingSubTermScenario.TermsKeyDown(args);
            termsSelectionBehaviour.SelectedIndexChanged += (sender, args) => writingSubTermScenario.TermsSelectionChanged();

            // Only a row with a ChildTerm can be inserted as a sub-term, so a parent row alone
            // does not allow it.
            var mayInsertSubTermCondition = conditions.AddNew(() => UIRoutines.MayGet(writingSubTermScenario.SelectedTermItem, item => item.ChildTerm) != null);
            writingSubTermScenario.SelectedTermChanged += item => mayInsertSubTermCondition.Invalidate();

            insertSubTermCommand = new ActionCommand(() =>
            {
                ResultSelectedTerm = writingSubTermScenario.SelectedTermItem.ChildTerm;
                ResultSelectedText = writingSubTermScenario.GetText().Trim();
                CommitSelection();
            }, mayInsertSubTermCondition);

            insertSubTermLowerCaseCommand = new ActionCommand(() =>
            {
                ResultSelectedTerm = writingSubTermScenario.SelectedTermItem.ChildTerm;
                ResultSelectedText = writingSubTermScenario.GetText().Trim().ToLowerInvariant();
                CommitSelection();
            }, mayInsertSubTermCondition);

            new ButtonCommand(insertSubTerm, insertSubTermCommand);
            
            SelectAllTextOnTexboxGotFocusBehaviour.Attach(descriptionTextBox);
            SelectAllTextOnTexboxGotFocusBehaviour.Attach(documentTextbox);
            SelectAllTextOnTexboxGotFocusBehaviour.Attach(locationTextbox);

            // Added after the scenario handlers, so the details pane refreshes after both
            // scenarios have seen the new selection.
            termsSelectionBehaviour.SelectedIndexChanged += (sender, args) => SyncTermDetailsWithSelection();

            // Must follow the creation of both scenarios, since the setter sets IsActive on each.
            ActiveScenario = writingTermScenario;
            termTextBox.GotFocus += (sender, args) => ActiveScenario = writingTermScenario;
            subtermTextBox.GotFocus += (sender, args) => ActiveScenario = writingSubTermScenario;

            // A double-click on a row acts as Enter in whichever scenario is active.
            terms.DoubleClick += (sender, args) => activeScenario.OnEnter();
            terms.Click += (sender, args) =>
            {
                // When the active scenario has no selected item recorded, the click replays a
                // selection change so it takes up whatever row the list now has selected.
                if (activeScenario.SelectedTermItem == null)
                    activeScenario.TermsSelectionChanged();
            };
        }

        public void ShowAndTrySelect(string prefix, Action<Term, string> onSelectedTermAndText, Action onCancel, IWin32Window ownerForm)
        {
            // Both callbacks are required because CommitSelection calls one of them without a null
            // check.
            Preconditions.NotNull(onSelectedTermAndText, "onSelectedTermAndText");
            Preconditions.NotNull(onCancel, "onCancel");

            this.onSelectedTermAndText = onSelectedTermAndText;
            this.onCancel = onCancel;

            // Each showing starts in the term scenario, even if the sub-term box was active last
            // time.
            ActiveScenario = writingTermScenario;

            if (!Visible)
            {
                Show(ownerForm);
            }

            // Cleared after Show so no result from an earlier showing can be committed.
            ResultSelectedTerm = null;
            ResultSelectedText = null;

            // The scope is applied again when the usage context changed since the last load or the
            // stored key differs from the selected scope; for example, after a context switch the
            // stored key is applied even if it matches.
            if (lastSoughtScopeContext != usageContextProvider.Current || LastSoughtScopeKey != searchScopeSelector1.SelectedScope.Key)
            {
                searchScopeSelector1.SetSelectedScopeByKeyOrDefaultScope(LastSoughtScopeKey);
            }
            
            // A null prefix is treated as empty text.
            ActiveScenario.SetTextPrefixInitially(prefix ?? string.Empty);

            // Activation raises Form_Activated, which puts the focus in the term textbox.
            Activate();
        }

        protected void CommitSelection()
        {
            // Only a chosen term hides the form; without one onCancel is called and the form stays
            // as it is.
            if (ResultSelectedTerm != null)
            {
                Hide();
                onSelectedTermAndText(ResultSelectedTerm, ResultSelectedText);
            }
            else
            {
                onCancel();
            }
        }

        /// <summary>
        /// A field initializer, so it runs before the constructor body, which adds the insert
        /// conditions to it.
        /// </summary>
        private IList<Condition> conditions = new List<Condition>();

        private bool TrySelectTerm(TermViewItem term)
        {
            // Matches by FullId rather than by reference, so a selection survives a reload that
            // creates new row objects.
            return terms.TrySelectItem(i => i.AsTermViewItem().FullId == term.FullId);
        }

        private TermViewItem TrySelectTermByPrefix(string s)
        {
            // The search is skipped on an empty list; otherwise it finds the first row whose first
            // column starts with s, searching from index 0 without subitems, and the list is
            // sorted ascending.
            ListViewItem itemWithPrefix = terms.Items.Count > 0 ? terms.FindItemWithText(s, false, 0, true) : null;
            
            if (itemWithPrefix != null)
            {
                // The match is selected and scrolled into view; null comes back when no row
                // matches.
                itemWithPrefix.Selected = true;
                terms.EnsureVisible(itemWithPrefix.Index);
                return itemWithPrefix.AsTermViewItem();
            }
            else return null;
        }

        private void SelectNextPrevTerm(bool isNext)
        {
            ListViewItem item;

            // With a row selected the selection moves by one and scrolls only if that move
            // succeeds; with none selected the first row is selected.
            if (terms.TryGetSelectedItem(out item))
            {
                if (terms.TrySelectItem(item.Index + (isNext ? 1 : -1), out item))
                {
                    terms.EnsureVisible(item.Index);
                }
            }
            else if (terms.TryGetFirstItem(out item))
            {
                item.Selected = true;
                terms.EnsureVisible(item.Index);
            }
        }

        private void SelectPageNextPrevTerm(bool isNext)
        {
            // The page keys are sent while the focus is switched to the list by the SwitchFocus
            // object, for the length of the using block.
            using (new UIRoutines.SwitchFocus(terms, ActiveControl))
            {
                var key = isNext ? Keys.PageDown : Keys.PageUp;
                UIRoutines.SendWaitKey(key, key);
            }
        }

        private bool TryGetSelectedTerm(out TermViewItem term)
        {
            term = null;
            ListViewItem selectedTerm;

            // Returns true only when a selected row yields a TermViewItem.
            if (terms.TryGetSelectedItem(out selectedTerm))
            {
                term = selectedTerm.AsTermViewItem();
            }

            return term != null;
        }

        private bool TryGetParentTerm(TermViewItem childTerm, out TermViewItem parentTerm)
        {
            // Only a child row, one with both Term and ChildTerm, has a parent: the first row with
            // the same term id and no ChildTerm. A top-level row gives false.
            if (childTerm.ChildTerm != null && childTerm.Term != null)
            {
                var parentTermItem = terms.Items.Cast<ListViewItem>().FirstOrDefault(i => i.AsTermViewItem().Term.GetTermIdOrNull() == childTerm.Term.GetTermIdOrNull() && i.AsTermViewItem().ChildTerm == null);
                parentTerm = parentTermItem != null ? parentTermItem.AsTermViewItem() : null;
                return parentTerm != null;
            }
            else
            {
                parentTerm = null;
                return false;
            }
        }

        private void Form_Load(object sender, EventArgs e)
        {
        }

        protected void LoadTerms(bool reload)
        {
            TermViewItem lastSelectedTerm;
            // The current selection is taken before Clear so it can be restored on the new rows by
            // FullId.
            TryGetSelectedTerm(out lastSelectedTerm);
            terms.Items.Clear();

            var scope = searchScopeSelector1.SelectedScope; // Может оказаться null в момент инициализации.
            if (scope == null) return;
            var termProvider = termProviderProvider.Get(scope);
            // Set when any loaded row carries a ChildTerm; it decides whether the sub-term box and
            // column are shown.
            var subTermsExist = false;

            foreach (var term in termProvider.GetTerms(reload))
            {
                var item = ToListViewItem(term, termProvider);
                if (item.AsTermViewItem().ChildTerm != null)
                {
                    subTermsExist = true; 
                }
                terms.Items.Add(item);
            }

            if (lastSelectedTerm != null)
            {
                TrySelectTerm(lastSelectedTerm);
            }

            subTermContainer.Visible = subTermsExist;
            // Tag keeps the last non-zero width so a hidden column can get it back: width 205 goes
            // to Tag, a load without sub-terms sets width 0, and a later load with sub-terms
            // restores 205 from Tag.
            if (SubTermColumn.Width != 0)
            {
                SubTermColumn.Tag = SubTermColumn.Width;
            }
            SubTermColumn.Width = (subTermsExist ? (int) SubTermColumn.Tag : 0);

            // Recorded only after a load with a scope, so an early return leaves the previous key
            // and context in place.
            LastSoughtScopeKey = scope.Key;
            lastSoughtScopeContext = usageContextProvider.Current;
        }

        protected ListViewItem ToListViewItem(Term term, TermProvider termProvider)
        {
            var termViewItem = new TermViewItem(term, termProvider);
            // The first column gets the composed parent and child text used by the prefix search;
            // the designer gives that column zero width, so it is never seen.
            return new ListViewItem(new[] { TermViewItem.ComposeText(termViewItem.Name, termViewItem.ChildName), termViewItem.Name, termViewItem.ChildName, termViewItem.Document, termViewItem.Location })
                       {
                           Tag = termViewItem
                       };
        }

        private void closeButton_Click(object sender, EventArgs e)
        {
            Hide();
        }

        private void reloadButton_Click(object sender, EventArgs e)
        {
            // Reloads from the provider with reload set, then puts the focus back in the term
            // textbox.
            LoadTerms(reload: true);
            ActivateTextbox();
        }

        private void Form_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview is set in the designer, so these keys reach the form before the focused
            // control.
            switch (e.KeyCode)
            {
                case Keys.F5:
                    reloadButton_Click(sender, e);
                    break;
                case Keys.Escape:
                    Hide();
                    break;
                // Enter counts only while a textbox or the list has the focus: Shift gives the
                // lower-case insert, plain Enter the normal insert, and Alt or Ctrl with Enter do
                // nothing here.
                case Keys.Return:
                    if (termTextBox.Focused || subtermTextBox.Focused || terms.Focused)
                    {
                        if (e.Shift)
                        {
                            e.Handled = activeScenario.OnShiftEnter();
                        }
                        else if (!e.Alt && !e.Control)
                        {
                            e.Handled = activeScenario.OnEnter();
                        }
                    }
                    break;
            }
        }

        private void Form_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Marks the carriage return character handled so Enter is not typed into the focused
            // control.
            if (e.KeyChar == '\r') e.Handled = true;
        }

        private void Form_Activated(object sender, EventArgs e)
        {
            ActivateTextbox();
        }

        private void ActivateTextbox()
        {
            // Pending window messages are processed first, and then the focus always goes to the
            // term textbox, whichever scenario was active.
            Application.DoEvents();
            writingTermScenario.SetFocusOnTextbox();
        }

        private void searchScopeSelector1_SelectedScopeChange(object sender, EventArgs e)
        {
            LoadTerms(reload: false);
        }

        private void SyncInsertButtonsColor()
        {
            // The button of the active scenario gets normal text colour; the other one is greyed.
            insertTerm.ForeColor = writingTermScenario.IsActive ? SystemColors.ControlText : SystemColors.GrayText;
            insertSubTerm.ForeColor = writingSubTermScenario.IsActive ? SystemColors.ControlText : SystemColors.GrayText;
        }

        private void SyncTermDetailsWithSelection()
        {
            TermViewItem lastSelectedTerm;
            // Document and location always come from the selected row; the description is the
            // term's in the term scenario, or the sub-term's with the parent shown beside it in
            // the sub-term scenario.
            if (TryGetSelectedTerm(out lastSelectedTerm))
            {
                documentTextbox.Text = lastSelectedTerm.Document;
                locationTextbox.Text = lastSelectedTerm.Location;
                
                if (writingTermScenario.IsActive)
                {
                    descriptionTextBox.Text = lastSelectedTerm.Description;
                    SetParentTermDetailsVisible(false);
                }
                else
                {
                    descriptionTextBox.Text = lastSelectedTerm.ChildDescription;
                    parentTermTextbox.Text = lastSelectedTerm.Name;
                    parentDescriptionTextbox.Text = lastSelectedTerm.Description;
                    SetParentTermDetailsVisible(true);
                }
            }
            else
            {
                // With no selection all fields clear and the parent rows collapse.
                descriptionTextBox.Text = null;
                documentTextbox.Text = null;
                locationTextbox.Text = null;
                SetParentTermDetailsVisible(false);
            }
        }

        private void SetParentTermDetailsVisible(bool visible)
        {
            // Hidden rows become absolute with height 0, so they take no space; shown, the parent
            // description row shares 50 percent with the description row.
            var rowIndex = detailsPanel.GetRow(parentDescriptionLabel);
            detailsPanel.RowStyles[rowIndex].SizeType = visible ? SizeType.AutoSize : SizeType.Absolute;
            if (!visible) detailsPanel.RowStyles[rowIndex].Height = 0;
            parentDescriptionLabel.Visible = visible;

            rowIndex = detailsPanel.GetRow(parentDescriptionTextbox);
            detailsPanel.RowStyles[rowIndex].SizeType = visible ? SizeType.Percent : SizeType.Absolute;
            detailsPanel.RowStyles[rowIndex].Height = visible ? 50 : 0;
            parentDescriptionTextbox.Visible = visible;

            rowIndex = detailsPanel.GetRow(parentTermLabel);
            detailsPanel.RowStyles[rowIndex].SizeType = visible ? SizeType.AutoSize : SizeType.Absolute;
            detailsPanel.RowStyles[rowIndex].Height = visible ? 1 : 0;
            parentTermLabel.Visible = visible;

            rowIndex = detailsPanel.GetRow(parentTermTextbox);
            detailsPanel.RowStyles[rowIndex].SizeType = visible ? SizeType.AutoSize : SizeType.Absolute;
            detailsPanel.RowStyles[rowIndex].Height = visible ? 1 : 0;
            parentTermTextbox.Visible = visible;

            rowIndex = detailsPanel.GetRow(descriptionTextBox);
            // The description row gets 100 percent when alone and 50 when the parent description
            // takes the other half.
            detailsPanel.RowStyles[rowIndex].Height = visible ? 50 : 100;
        }

        private bool TermsSelectedIndexChangedIsDeselection()
        {
            // True when the list has rows but none of them is selected.
            return terms.Items.Count!=0 && terms.SelectedItems.Count == 0;
        }

        private void toolTip1_Popup(object sender, PopupEventArgs e)
        {
            string tooltip = toolTip1.GetToolTip(e.AssociatedControl);
            // Tooltip texts starting with "res:" are resource keys: "res:InsertTermButton_Tooltip"
            // shows the localized InsertTermButton_Tooltip text. Once replaced, the text no longer
            // has the prefix, so each control is looked up once.
            if (!string.IsNullOrEmpty(tooltip) && tooltip.StartsWith("res:"))
            {
                string resname = tooltip.Substring("res:".Length);
                if (!string.IsNullOrEmpty(resname))
                {
                    var p = new MultilingualStringResourced(resources.ResourceManager, resname);
                    toolTip1.SetToolTip(e.AssociatedControl, p.ToString());
                }
            }
        }

        private void SelectTermForm_Shown(object sender, EventArgs e)
        {
            // Scopes are loaded once the form is first shown.
            searchScopeSelector1.LoadScopes();
        }
    }
}
