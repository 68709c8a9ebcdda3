/*
 * A user control that edits an aggregated scope. The left panel lists its child scope view items,
 * and the right panel (Panel2) shows the settings editor for the selected child. Editors come from
 * a ScopeViewSettingsEditorProvider obtained in Load, which adds newly created editors to Panel2
 * hidden, and the first visible editor there counts as the active one. When the selection, or the
 * type of the selected item, changes, the outgoing editor saves into its item and the incoming
 * editor loads from the new one. LoadSettings and SaveSettings read and write the array of child
 * items as the settings of the given item.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.UI.ValueBindings;
using CommonServiceLocator;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    public partial class AggregatedScopeEditor : UserControl, ScopeViewSettingsEditor
    {
        #region Fields


        private HasValueWithThrottledChanges<ScopeViewItem> selectedScopeViewItemChangesHV;
        private ScopeViewSettingsEditorProvider settingsEditorProvider;
        private HasValueWithThrottledChanges<ScopeType> selectedScopeViewItemTypeChangesHV;
        #endregion

        #region Properties


        /// <summary>
        /// Currently active settings editor
        /// </summary>
        protected ScopeViewSettingsEditor ActiveSettingsEditor
        {
            get
            {
                // The cast is a direct one, so any visible control in Panel2 that is not a
                // ScopeViewSettingsEditor makes this getter throw InvalidCastException.
                return (ScopeViewSettingsEditor)splitContainer1.Panel2.Controls.Cast<Control>().FirstOrDefault(c => c.Visible);
            }
            set
            {
                // The old editor is hidden before the new one is shown, so at most one is visible
                // and the getter's first-visible rule keeps pointing at the right editor.
                var oldEditor = ActiveSettingsEditor;
                if (value != oldEditor)
                {
                    if (oldEditor != null)
                        ((Control)oldEditor).Visible = false;
                    if (value != null)
                        ((Control)value).Visible = true;
                }
            }
        }
        #endregion
        public AggregatedScopeEditor()
        {
            InitializeComponent();
          // This replaces the empty ExceptTypes array set in InitializeComponent with the
          // aggregated scope's own type.
          editableScopeList.ExceptTypes = new[] {AggregatedScope.ScopeType};
        }
        #region Event handlers


        private void AggregatedScopeEditor_Load(object sender, EventArgs e)
        {
            settingsEditorProvider = ServiceLocator.Current.GetInstance<ScopeViewSettingsEditorProvider>();
            // Panel2 is cleared before any editor is requested, so designer content is removed
            // while editors added later stay. The provider caches editors by type, so each is
            // added to Panel2 only once.
            settingsEditorProvider.ContainerToAddNewEditorsTo = splitContainer1.Panel2;
            splitContainer1.Panel2.Controls.Clear();

            selectedScopeViewItemChangesHV = editableScopeList.SelectedScopeViewItemHV.WithThrottledChanges();
            selectedScopeViewItemChangesHV.Changed += () =>
            {
                // Only configurable types have editors. The provider's Get throws
                // NotSupportedException for a type missing from its map.
                if (selectedScopeViewItemChangesHV.OldValue != null && selectedScopeViewItemChangesHV.OldValue.Type.Configurable)
                {
                    var oldeditor = settingsEditorProvider.Get(selectedScopeViewItemChangesHV.OldValue.Type);
                    oldeditor.SaveSettings(selectedScopeViewItemChangesHV.OldValue);
                }
                // For example, moving from a configurable item A to a non-configurable item B
                // saves A's editor into A and then leaves no editor visible.
                if (selectedScopeViewItemChangesHV.NewValue != null && selectedScopeViewItemChangesHV.NewValue.Type.Configurable)
                {
                    var neweditor = settingsEditorProvider.Get(selectedScopeViewItemChangesHV.NewValue.Type);
                    neweditor.LoadSettings(selectedScopeViewItemChangesHV.NewValue);
                    ActiveSettingsEditor = neweditor;
                }
                else
                    ActiveSettingsEditor = null;
            };

            selectedScopeViewItemTypeChangesHV = editableScopeList.SelectedScopeViewItem_TypeHV.WithThrottledChanges();
            selectedScopeViewItemTypeChangesHV.Changed += () =>
            {
                // A type change that happens while the selection is itself changing is skipped and
                // left to the selection handler. Otherwise the current editor first saves into the
                // same item, then the editor for the new type loads from it.
                if (!selectedScopeViewItemChangesHV.Changing && selectedScopeViewItemChangesHV.Value != null)
                {
                    ActiveSettingsEditor.MaySet(editor => editor.SaveSettings(selectedScopeViewItemChangesHV.Value));
                    if (selectedScopeViewItemTypeChangesHV.NewValue.Configurable)
                    {
                        var neweditor = settingsEditorProvider.Get(selectedScopeViewItemTypeChangesHV.NewValue);
                        neweditor.LoadSettings(selectedScopeViewItemChangesHV.Value);
                        ActiveSettingsEditor = neweditor;
                    }
                    else
                        ActiveSettingsEditor = null;
                }
            };
        }
        #endregion

        
        private void CommitCurrentEditorSettings()
        {
            // Pending edits go into whichever child item is currently selected.
            ActiveSettingsEditor.MayDo(e => e.SaveSettings(editableScopeList.SelectedScopeViewItemHV.Value));
        }

        #region ScopeViewSettingsEditor Members

        public void LoadSettings(ScopeViewItem from)
        {
            // A missing (null) settings array is treated as an empty list of child items.
            editableScopeList.LoadScopeViewItems(from.GetSettings<ScopeViewItem[]>() ?? new ScopeViewItem[0]);
        }

        public void SaveSettings(ScopeViewItem to)
        {
            // Committing first puts the selected child's pending edits into the items before the
            // array is stored.
            CommitCurrentEditorSettings();
            to.SetSettings<ScopeViewItem[]>(editableScopeList.ScopeViewItems.ToArray());
        }

        #endregion
    }
}
