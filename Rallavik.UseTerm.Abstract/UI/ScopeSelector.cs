/*
 * A user control that lets the user pick a search scope from a sorted combo box and raises
 * SelectedScopeChange when the pick changes. Scopes come from the ScopeManager, which is resolved
 * through the service locator. The "..." button opens EditSearchScopesForm and hands it LoadScopes
 * so the form can refill the list. Refills run inside ProgrammaticallyChanging, so the text
 * changes they cause raise the event at once, while typed text only sets needValidation and waits
 * for Validated.
 */
namespace Rallavik.UseTerm.Abstract.UI
{
   using System;
   using System.Collections.Generic;
   using System.Linq;
   using System.Windows.Forms;

   using Rallavik.UseTerm.Abstract.UI.FormManagement;

   using CommonServiceLocator;

   using Rallavik.UseTerm.Abstract.UI.SearchScopesEditing;
   using Rallavik.UseTerm.Abstract.Documents.Search;
   using Rallavik.UseTerm.Abstract.Settings;

   /// <summary>Select navigation scope function</summary>
   public partial class ScopeSelector : UserControl
   {
      /// <summary>
      /// True while the control itself alters the combo box; comboBox1_TextChanged reads it to tell
      /// refills from typing.
      /// </summary>
      private bool programmaticChange = false;

      /// <summary>Ctor</summary>
      public ScopeSelector()
      {
         this.InitializeComponent();
      }

      /// <summary>Occurs when selected scope changes</summary>
      public event EventHandler SelectedScopeChange = delegate { };

      /// <summary>Get or set selected scope</summary>
      public Scope SelectedScope
      {
         get
         {
            // Null when nothing is selected, or when the item is not a Scope.
            return this.comboBox1.SelectedItem as Scope;
         }
         set
         {
            this.comboBox1.SelectedItem = value;
         }
      }

      private FormManager FormManager
      {
         get
         {
            // Resolved again on each access, like the two properties below, so nothing is cached
            // by this control.
            return ServiceLocator.Current.GetInstance<FormManager>();
         }
      }

      protected ScopeManager ScopeManager
      {
         get
         {
            return ServiceLocator.Current.GetInstance<ScopeManager>();
         }
      }

      protected CurrentUsageContextSettings CurrentUsageContextSettings
      {
         get
         {
            return ServiceLocator.Current.GetInstance<CurrentUsageContextSettings>();
         }
      }

      /// <summary>
      /// Load data
      /// </summary>
      public void LoadScopes()
      {
         this.LoadScopes(this.ScopeManager.Scopes);
      }

      #region Infrastructure

      private void ProgrammaticallyChanging(Action action)
      {
         // The previous value is saved and restored in finally, so a nested call keeps the outer
         // flag and an exception does not leave it stuck at true.
         bool last = this.programmaticChange;
         try
         {
            this.programmaticChange = true;
            action.Invoke();
         }
         finally
         {
            this.programmaticChange = last;
         }
      }

      private void LoadScopes(IEnumerable<Scope> scopes)
      {
         // Scopes are ordered by the string form of their title before they are added.
         Scope[] ss = scopes.OrderBy(s => s.Title.ToString()).ToArray();

         this.ProgrammaticallyChanging(() =>
         {
            // The text is read before Clear so the item shown with that same text can be
            // reselected; e.g. text "Main" is selected again if the new list shows an item as
            // "Main", otherwise nothing is selected.
            string text = this.comboBox1.Text;

            this.comboBox1.Items.Clear();
            this.comboBox1.Items.AddRange(ss);

            foreach (var it in this.comboBox1.Items)
            {
               if (this.comboBox1.GetItemText(it) == text)
               {
                  this.comboBox1.SelectedItem = it;
                  break;
               }
            }
         });
      }

      private void ScopeSelector_Load(object sender, EventArgs e)
      {
         if(this.DesignMode)
         {
         }
      }

      private bool needValidation = false;
      private bool ValidateSelectedScopeAndStore()
      {
         // Clears the pending flag raised by typed text; the returned bool is ignored by the
         // callers here.
         this.needValidation = false;

         return this.SelectedScope != null;
      }

      private void OnSelectedScopeChange()
      {
         this.SelectedScopeChange(this, EventArgs.Empty);
      }

      #endregion Infrastructure

      private void comboBox1_Validated(object sender, EventArgs e)
      {
         if (this.needValidation)
         {
            this.ValidateSelectedScopeAndStore();
            this.OnSelectedScopeChange();
         }
      }

      private void comboBox1_SelectedValueChanged(object sender, EventArgs e)
      {
         this.ValidateSelectedScopeAndStore();
         this.OnSelectedScopeChange();
      }

      private void comboBox1_TextChanged(object sender, EventArgs e)
      {
         if (this.programmaticChange)
         {
            this.ValidateSelectedScopeAndStore();
            this.OnSelectedScopeChange();
         }
         else
         {
            // Typed text does not raise the event on each keystroke; comboBox1_Validated raises it
            // once the combo box is validated.
            this.needValidation = true;
         }
      }

      /// <summary>
      /// Set scope by key, use default if missing
      /// </summary>
      /// <param name="scopeKey"></param>
      public void SetSelectedScopeByKeyOrDefaultScope(string scopeKey)
      {
         // If no scope has this key, the result of TryGetDefaultScope is used instead.
         Scope scope = this.ScopeManager.Scopes.FirstOrDefault(s => s.Key == scopeKey);
         
         this.SelectedScope = scope ?? this.ScopeManager.TryGetDefaultScope();
      }

      private void button1_Click(object sender, EventArgs e)
      {
         // The control's Name is the key passed to CreateOrActivateForm, and a new form is shown
         // owned by the parent form.
         this.FormManager.CreateOrActivateForm<EditSearchScopesForm>(
            this.Name,
            () => new EditSearchScopesForm(this.LoadScopes),
            (form) => form.Show(this.ParentForm)
         );
      }
   }
}
