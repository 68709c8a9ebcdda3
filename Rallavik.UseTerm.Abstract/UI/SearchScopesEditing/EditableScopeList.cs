/*
 * A list control for editing scope items: each row shows an item's name and type and keeps the
 * item in its Tag. The selection is exposed as value views, the type view is bound to the type
 * combo, and both views redraw the detail fields. The name box writes into the selected item, Add
 * appends a new configurable item, and Delete removes the selected row. The type choices come from
 * the searchers' known types and are filled in at load.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Abstract.UI.ValueBindings;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    /// <summary>
    /// List of scopes with their names and types, where scopes of the allowed types are added,
    /// named, retyped and removed. Scopes of predefined types are added only when allowed.
    /// </summary>
    public class EditableScopeList : UserControl
    {
        private readonly ListView scopesList = new ListView { Name = "scopesList", View = View.Details, FullRowSelect = true, HideSelection = false, MultiSelect = false, Dock = DockStyle.Fill };
        private readonly TextBox nameTextBox = new TextBox { Name = "nameTextBox", Dock = DockStyle.Fill };
        private readonly ComboBox typeComboBox = new ComboBox { Name = "typeComboBox", DropDownStyle = ComboBoxStyle.DropDownList, Dock = DockStyle.Fill };
        private readonly Button addButton = new Button { Name = "addButton", Text = Resources.UI_Add, AutoSize = true };
        private readonly Button deleteButton = new Button { Name = "deleteButton", Text = Resources.UI_Delete, AutoSize = true };

        /// <summary>
        /// These two are read by AllowedTypes. The combo is filled once in OnLoad, so set them
        /// before the control loads.
        /// </summary>
        public bool AllowAddingPredefinedScopes { get; set; }

        public ScopeType[] ExceptTypes { get; set; } = new ScopeType[0];

        public HasValue<ScopeViewItem> SelectedScopeViewItemHV { get; private set; }

        public HasValue<ScopeType> SelectedScopeViewItem_TypeHV { get; private set; }

        public EditableScopeList()
        {
            scopesList.Columns.Add(Resources.UI_Name, 150);
            scopesList.Columns.Add(Resources.UI_Type, 150);
            var details = new TableLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, ColumnCount = 2 };
            details.ColumnStyles.Add(new ColumnStyle(SizeType.AutoSize));
            details.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100));
            details.Controls.Add(new Label { Text = Resources.UI_Name, AutoSize = true }, 0, 0);
            details.Controls.Add(nameTextBox, 1, 0);
            details.Controls.Add(new Label { Text = Resources.UI_Type, AutoSize = true }, 0, 1);
            details.Controls.Add(typeComboBox, 1, 1);
            var buttons = new FlowLayoutPanel { AutoSize = true };
            buttons.Controls.AddRange(new Control[] { addButton, deleteButton });
            details.Controls.Add(buttons, 1, 2);
            // The fill list is added before the bottom detail panel, so the panel docks first and
            // the list takes the rest.
            Controls.Add(scopesList);
            Controls.Add(details);

            var selectedItemHV = scopesList.SelectedItemHV();
            // Rows carry their ScopeViewItem in Tag; no selection maps to null.
            Func<ListViewItem, ScopeViewItem> scopeViewItem = item => item == null ? null : (ScopeViewItem)item.Tag;
            SelectedScopeViewItemHV = selectedItemHV.Transform(scopeViewItem);
            // The type follows the selection through a view of its own, made after the selection's
            // view, so that a new selection reaches the selection's listeners before its type does.
            SelectedScopeViewItem_TypeHV = selectedItemHV.Transform(scopeViewItem).MemberHV(item => item.Type, (item, type) => item.Type = type);
            SelectedScopeViewItem_TypeHV.BindTo(typeComboBox.SelectedItemAsHV<ScopeType>());
            SelectedScopeViewItemHV.Changed += ShowSelectedItem;
            SelectedScopeViewItem_TypeHV.Changed += ShowSelectedItem;
            // Items in predefined mode keep their names. For other items each keystroke updates
            // the item, and AddListItem's handler then updates the row's text.
            nameTextBox.TextChanged += (sender, args) => SelectedScopeViewItemHV.Value.MaySet(item =>
            {
                if (!item.IsPredefinedModeHV.Value)
                    item.Name = nameTextBox.Text;
            });
            addButton.Click += (sender, args) => AddScopeViewItem();
            deleteButton.Click += (sender, args) => SelectedItem().MaySet(item =>
            {
                // The selection is cleared before the row is removed, so the selection views move
                // to no item while the row still exists.
                ListViewSelectionBehaviour.Attach(scopesList).SelectedItemsClear();
                scopesList.Items.Remove(item);
            });
            // At this point the combo is still empty, so nothing is editable until OnLoad fills it
            // and calls this again.
            ShowSelectedItem();
        }

        public IEnumerable<ScopeViewItem> ScopeViewItems
        {
            // Items come back in row order, including names and types changed through the editors.
            get { return scopesList.Items.Cast<ListViewItem>().Select(item => (ScopeViewItem)item.Tag); }
        }

        public void LoadScopeViewItems(IEnumerable<ScopeViewItem> items)
        {
            scopesList.Items.Clear();
            foreach (var item in items)
                AddListItem(item);
        }

        /// <summary>
        /// The types that scopes may get here.
        /// </summary>
        private IEnumerable<ScopeType> AllowedTypes
        {
            get
            {
                // Looked up through the service locator on every call. A type passes when it is
                // not excepted and is either configurable or predefined scopes are allowed.
                return ServiceLocator.Current.GetInstance<SearcherManager>().KnownScopeTypes
                    .Where(t => !ExceptTypes.Contains(t) && (t.Configurable || AllowAddingPredefinedScopes));
            }
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            typeComboBox.Items.AddRange(AllowedTypes.ToArray());
            ShowSelectedItem();
        }

        private void AddScopeViewItem()
        {
            // A new item gets the first allowed configurable type and no name; First throws
            // InvalidOperationException if none is allowed. Selecting the new row shows it in the
            // editors, and focus then moves to the name box.
            var item = AddListItem(new ScopeViewItem { Type = AllowedTypes.First(t => t.Configurable) });
            item.Selected = true;
            nameTextBox.Focus();
        }

        private ListViewItem AddListItem(ScopeViewItem scopeViewItem)
        {
            var item = scopesList.Items.Add(new ListViewItem(new[] { scopeViewItem.Name, scopeViewItem.Type.ToString() }) { Tag = scopeViewItem });
            // These handlers keep the row's name and type columns in step with later changes to
            // the item.
            scopeViewItem.NameHV.Changed += () => item.Text = scopeViewItem.Name;
            scopeViewItem.TypeHV.Changed += () => item.SubItems[1].Text = scopeViewItem.Type.ToString();
            return item;
        }

        private ListViewItem SelectedItem()
        {
            return scopesList.SelectedItemOrNull();
        }

        /// <summary>
        /// The selected scope's name is edited only for a configurable type; a scope whose type
        /// may not be chosen here can be neither retyped nor removed.
        /// </summary>
        private void ShowSelectedItem()
        {
            var item = SelectedScopeViewItemHV.Value;
            // An item whose type is not among the combo's choices, such as an excepted type, is
            // locked.
            bool editable = item != null && typeComboBox.Items.Contains(item.Type);
            // Setting the text raises TextChanged, which writes the same name back into the
            // selected item.
            nameTextBox.Text = item == null ? null : item.Name;
            nameTextBox.Enabled = editable && !item.IsPredefinedModeHV.Value;
            typeComboBox.Enabled = editable;
            deleteButton.Enabled = editable;
        }
    }
}
