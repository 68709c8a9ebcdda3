namespace Rallavik.UseTerm.Abstract.UI
{
   using System;
   using System.Collections.Generic;
   using System.Windows.Forms;
   using System.Linq;
   using CommonServiceLocator;
   using Rallavik.UseTerm.Abstract.UI.FormManagement;

   /// <summary>
   /// UI Routines
   /// </summary>
   public static class UIRoutines
   {
      /// <summary>
      /// Execute badgey on object if it is not null. Used to avoid code bloat when getting values.
      /// </summary>
      /// <typeparam name="TO"></typeparam>
      /// <typeparam name="T"></typeparam>
      /// <param name="obj">Object</param>
      /// <param name="getter">Means to generate value out of object</param>
      /// <returns>Generated value out of object or its default value</returns>
      /// <example>
      /// Instead of writing:
      /// <code>
      /// if(X != null)
      /// {
      ///    X.Y.Z.Get();
      /// }
      /// </code>
      /// You can write
      /// <code>
      /// X.MayGet((x) => x.Y.Z.Get());
      /// </code>
      /// which is prettier and more pragmatic.
      /// </example>
      public static T MayGet<TO, T>(this TO obj, Func<TO, T> getter) where TO : class
      {
         // For a null obj the getter is never called and default(T) is returned, which is null for
         // references and 0 for int.
         return obj != null ? getter(obj) : default(T);
      }

      /// <summary>
      /// Execute badgey on object if it is not null. Used to avoid code bloat when setting object values.
      /// </summary>
      /// <typeparam name="TO"></typeparam>
      /// <param name="obj">Object</param>
      /// <param name="setter">Means to set value to object</param>
      /// <example>
      /// Instead of writing:
      /// <code>
      /// if(X != null)
      /// {
      ///    X.Y.Z.Set();
      /// }
      /// </code>
      /// You can write
      /// <code>
      /// X.MaySet((x) => x.Y.Z.Set());
      /// </code>
      /// which is prettier and more pragmatic.
      /// </example>
      public static void MaySet<TO>(this TO obj, Action<TO> setter) where TO : class
      {
         if (obj != null)
            setter(obj);
      }

      /// <summary>
      /// Execute, if not null.
      /// </summary>
      /// <typeparam name="TO"></typeparam>
      /// <param name="obj"></param>
      /// <param name="action"></param>
      public static bool MayDo<TO>(this TO obj, Action<TO> action) where TO : class
      {
         if (obj != null)
         {
            // The return value tells whether the action ran.
            action(obj);
            return true;
         }
         else
         {
            return false;
         }
      }

      /// <summary>
      /// Is key for up or down
      /// </summary>
      /// <param name="key"></param>
      public static bool IsKeyForUpOrDown(Keys key)
      {
         // Prior and Next are the PageUp and PageDown keys.
         switch (key)
         {
            case Keys.Prior:
            case Keys.Next:
            case Keys.Up:
            case Keys.Down:
               return true;
            default:
               return false;
         }
      }

      /// <summary>
      /// Is key for left or right
      /// </summary>
      /// <param name="key"></param>
      public static bool IsKeyForLeftOrRight(Keys key)
      {
         switch (key)
         {
            case Keys.Left:
            case Keys.Right:
               return true;
            default:
               return false;
         }
      }

      /// <summary>
      /// SendWait
      /// </summary>
      /// <param name="keyCode"></param>
      /// <param name="keyData"></param>
      public static void SendWaitKey(Keys keyCode, Keys keyData)
      {
         //send keys                 
         string keyValue;
         // Maps the key to its SendKeys code; any key not listed throws NotSupportedException.
         switch (keyCode)
         {
            case Keys.Up:
               keyValue = "{UP}";
               break;
            case Keys.Down:               
               keyValue = "{DOWN}";
               break;
            case Keys.Prior:
               keyValue = "{PGUP}";
               break;
            case Keys.Next:
               keyValue = "{PGDN}";
               break;
            case Keys.Left:
               keyValue = "{LEFT}";
               break;
            case Keys.Right:
               keyValue = "{RIGHT}";
               break;
            case Keys.Home:
               keyValue = "{HOME}";
               break;
            case Keys.End:
               keyValue = "{END}";
               break;
            case Keys.Enter:
               keyValue = "{ENTER}";
               break;
            default:
               throw new NotSupportedException();
         }
         // Each modifier is prefixed in turn, so Alt ends up outermost: Ctrl+Alt+Shift+Down
         // becomes "%^+{DOWN}".
         if ((keyData & Keys.Shift) == Keys.Shift)
         {
            keyValue = "+" + keyValue;
         }
         if ((keyData & Keys.Control) == Keys.Control)
         {
            keyValue = "^" + keyValue;
         }
         if ((keyData & Keys.Alt) == Keys.Alt)
         {
            keyValue = "%" + keyValue;
         }
         // SendWait sends to the active window and waits until the keys are processed.
         System.Windows.Forms.SendKeys.SendWait(keyValue);
      }

      /// <summary>
      /// Try select item with predicate
      /// </summary>
      /// <param name="list"></param>
      /// <param name="firstItemCondition"></param>
      /// <returns></returns>
      public static bool TrySelectItem(this ListView list, Func<ListViewItem, bool> firstItemCondition)
      {
         // Only the first match is selected, and other selected items are left as they are.
         var item = list.Items.Cast<ListViewItem>().FirstOrDefault(firstItemCondition);
         if (item != null)
         {
            item.Selected = true;
            return true;
         }
         return false;
      }

      /// <summary>
      /// Select item by index
      /// </summary>
      /// <param name="list"></param>
      /// <param name="idx"></param>
      public static bool TrySelectItem(this ListView list, int idx)
      {
         ListViewItem item;
         return TrySelectItem(list, idx, out item);
      }

      /// <summary>
      /// Select item by index and set to item
      /// </summary>
      /// <param name="list"></param>
      /// <param name="idx"></param>
      /// <param name="item"></param>
      public static bool TrySelectItem(this ListView list, int idx, out ListViewItem item)
      {
         // An index that is negative or at or beyond Count returns false with item set to null.
         if (idx < list.Items.Count && idx >= 0)
         {
            item = list.Items[idx];
            item.Selected = true;
            return true;
         }
         item = null;
         return false;
      }

      /// <summary>
      /// Try get selected item
      /// </summary>
      /// <param name="list"></param>
      /// <param name="item"></param>
      /// <returns></returns>
      public static bool TryGetSelectedItem(this ListView list, out ListViewItem item)
      {
         if (list.SelectedItems.Count > 0)
         {
            // When several items are selected, the first in SelectedItems is returned.
            item = list.SelectedItems[0];
            return true;
         }
         else
         {
            item = null;
            return false;
         }
      }

      /// <summary>
      /// Try get selected item, if it does not exist - first item
      /// </summary>
      /// <param name="list"></param>
      /// <param name="item"></param>
      /// <returns></returns>
      public static bool TryGetSelectedItemOrFirst(this ListView list, out ListViewItem item)
      {
         if (list.SelectedItems.Count > 0)
         {
            item = list.SelectedItems[0];
            return true;
         }
         else
         {
            // The fallback first item is returned but not selected.
            return list.TryGetFirstItem(out item);
         }
      }

      /// <summary>
      /// Get selected item
      /// </summary>
      /// <param name="list"></param>
      /// <returns></returns>
      public static ListViewItem SelectedItemOrNull(this ListView list)
      {
         ListViewItem item;
         // The result is ignored because item is already null when nothing is selected.
         list.TryGetSelectedItem(out item);
         return item;
      }

      /// <summary>
      /// Try get first item
      /// </summary>
      /// <param name="list"></param>
      /// <param name="item"></param>
      public static bool TryGetFirstItem(this ListView list, out ListViewItem item)
      {
         if (list.Items.Count > 0)
         {
            item = list.Items[0];
            return true;
         }
         else
         {
            item = null;
            return false;
         }
      }

      /// <summary>
      /// Switch focus at and return at
      /// </summary>
      public class SwitchFocus : IDisposable
      {
         private readonly Control setFocusAt;
         private readonly Control returnFocusAt;

         /// <summary>
         /// Ctor
         /// </summary>
         /// <param name="setFocusAt"></param>
         /// <param name="returnFocusAt"></param>
         public SwitchFocus(Control setFocusAt, Control returnFocusAt)
         {
            // Focus moves here on construction and goes back to returnFocusAt on Dispose, so this
            // is meant to wrap a using block.
            this.setFocusAt = setFocusAt;
            this.returnFocusAt = returnFocusAt;
            this.setFocusAt.Focus();
         }

         /// <summary>
         /// Return focus
         /// </summary>
         public void Dispose()
         {
            this.returnFocusAt.Focus();
         }
      }

      /// <summary>
      /// Set items, preserving selected item
      /// </summary>
      /// <param name="comboBox"></param>
      /// <param name="items">items to be avilable in combobox</param>
      public static void SetItems(this ComboBox comboBox, Object[] items)
      {
         // Selection is restored by object through the list's Equals lookup, so it survives only
         // if an equal item is among the new items.
         object selected = comboBox.SelectedItem;
         
            comboBox.Items.Clear();
            comboBox.Items.AddRange(items);
         
         comboBox.SelectedItem = selected;
      }

      /// <summary>
      /// Return selected row or null
      /// </summary>
      /// <param name="grid">target grid</param>
      /// <returns>selected row or null</returns>
      public static DataGridViewRow ActiveRow(this DataGridView grid)
      {
         // Takes the row of the first selected cell; with no selected cells MayGet gives null.
         return grid.SelectedCells
            .Cast<DataGridViewCell>()
            .FirstOrDefault()
            .MayGet((x) => 
               grid.Rows[x.RowIndex]
            );
      }

      /// <summary>
      /// Try get last active form, used when it's impossible to reach parent
      /// </summary>
      /// <returns></returns>
      public static Form TryGetActiveForm()
      {
         // Form.ActiveForm is null while the application is not in the foreground; in that case
         // the FormManager's active form is used.
         Form parent = Form.ActiveForm ?? ServiceLocator.Current.GetInstance<FormManager>().ActiveForm;
         return parent;
      }
   }
}
