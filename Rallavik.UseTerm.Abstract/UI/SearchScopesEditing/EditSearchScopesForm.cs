/*
 * A dialog that lists the current scopes in an aggregated-scope editor and, on OK, converts them
 * back and stores them. The scopes are held as the settings of one holder item: an array of child
 * items, the same shape an aggregated scope's item has, which lets the aggregated editor load and
 * save them. Commit writes nothing unless every item converts and all names are unique. Only then
 * does it store the scopes, call the callback and close.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Rallavik.UseTerm.Common.Localization;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    /// <summary>
    /// Edits the search scopes of the current usage context: the scope list with the editor of
    /// the selected scope's type beside it. OK stores the scopes when every scope converts and
    /// their names are unique.
    /// </summary>
    public class EditSearchScopesForm : Form
    {
        private readonly Action onScopesChanged;
        private readonly AggregatedScopeEditor scopesEditor = new AggregatedScopeEditor { Dock = DockStyle.Fill };
        private readonly ScopeViewItem scopes = new ScopeViewItem();

        public EditSearchScopesForm(Action onScopesChanged)
        {
            this.onScopesChanged = onScopesChanged;
            // Single throws unless the editor contains exactly one control named
            // editableScopeList. Predefined scopes cannot be added here, and no type is excluded.
            var scopeList = (EditableScopeList)scopesEditor.Controls.Find("editableScopeList", true).Single();
            scopeList.AllowAddingPredefinedScopes = false;
            scopeList.ExceptTypes = new ScopeType[0];

            var okButton = new Button { Name = "okButton", Text = "OK", AutoSize = true };
            var cancelButton = new Button { Name = "cancelButton", Text = Resources.UI_Cancel_button, AutoSize = true, DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, AutoSize = true, FlowDirection = FlowDirection.RightToLeft };
            // With right-to-left flow, Cancel, added first, sits rightmost and OK sits to its
            // left.
            buttons.Controls.AddRange(new Control[] { cancelButton, okButton });
            // The fill editor is added before the bottom button panel, so the panel docks first
            // and the editor takes the remaining space.
            Controls.Add(scopesEditor);
            Controls.Add(buttons);
            AcceptButton = okButton;
            CancelButton = cancelButton;
            Width = 800;
            Height = 500;
            Text = new MultilingualFormattedString(new MultilingualStringResourced(Resources.ResourceManager, "UI_EditSearchScopesForm_Text"),
                "topic", ServiceLocator.Current.GetInstance<UsageContextProvider>().Current.ContextId).ToString();

            okButton.Click += (sender, args) => Commit();
            cancelButton.Click += (sender, args) => Close();
            scopes.SetSettings(ScopeManager.Scopes.Select(s => s.Type.ScopeViewItemConvertor.ConvertToUI(s)).ToArray());
            scopesEditor.LoadSettings(scopes);
        }

        private ScopeManager ScopeManager
        {
            get { return ServiceLocator.Current.GetInstance<ScopeManager>(); }
        }

        private void Commit()
        {
            var userInformer = ServiceLocator.Current.GetInstance<UserInformer>();
            // The editor's state is written into the holder first. Conversion stops at the first
            // failing item, which has already posted its message, and the form stays open with the
            // stored scopes untouched.
            scopesEditor.SaveSettings(scopes);
            var converted = new List<Scope>();
            foreach (var item in scopes.GetSettings<ScopeViewItem[]>())
            {
                Scope scope;
                if (!item.Type.ScopeViewItemConvertor.TryConvertFromUI(item, out scope, userInformer))
                    return;
                converted.Add(scope);
            }
            if (!ScopeNamesAreUniqueRule.Ensure(converted, userInformer))
                return;
            ScopeManager.Scopes = converted;
            onScopesChanged();
            Close();
        }
    }
}
