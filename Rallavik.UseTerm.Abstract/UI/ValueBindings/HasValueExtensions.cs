using System;
using System.Windows.Forms;
namespace Rallavik.UseTerm.Abstract.UI.ValueBindings
{
	/// <summary>
	/// Factory methods that wrap a control property or a derived value as a HasValue. Each result
	/// is disposed when its source control or source HasValue is disposed, so bindings never
	/// outlive what they read.
	/// </summary>
	public static class HasValueExtensions
	{
		#region DataGridView >

		/// <summary>
		/// Provides a nullable DataGridViewRow "value" for the active row of a datagridview.
		/// </summary>
		/// <returns>The HasValue<DataGridViewRow>.</returns>
		/// <param name="grid">Grid.</param>
		public static HasValue<DataGridViewRow> ActiveRowHV(
			this DataGridView grid)
		{
			// SelectionChanged is the only change signal, so the value goes stale if the active
			// row changes without a selection change until NotifyChanged is called by hand.
			var ret = new HasValue<DataGridViewRow>(
				getter: grid.ActiveRow);
			grid.SelectionChanged += (sender, args) => ret.NotifyChanged();
			grid.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = grid.Name + "/ActiveRowHV";
			return ret;
		}

		#endregion

		/// <summary>
		/// Provides a string "value" for arbitrary subItem of a listview item. 
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="lviHV">Lvi.</param>
		/// <param name="subItemIdx">Sub item index.</param>
		public static HasValue<string> SubItemHV(this HasValue<ListViewItem> lviHV, int subItemIdx)
		{
			// The getter and setter both go through the current row of lviHV on every call, so the
			// sub item follows whichever item is selected at the moment.
			var ret =  new HasValue<string>(
				getter: () => UIRoutines.MayGet(lviHV.Value, i => i.SubItems[subItemIdx].Text),
				setter: v => UIRoutines.MaySet(lviHV.Value, i => i.SubItems[subItemIdx].Text = v));
			lviHV.Disposed += ret.Dispose;
			ret.DebugName = lviHV.DebugName + "/SubItemHV/" + subItemIdx;
			return ret;
		}

		/// <summary>
		/// Provides a string "value" for arbitrary subItem of a listview item. 
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="item">Lvi.</param>
		/// <param name="subItemIdx">Sub item index.</param>
		public static HasValue<string> SubItemHV(this ListViewItem item, int subItemIdx)
		{
			var ret = new HasValue<string>(
				getter: () => UIRoutines.MayGet(item, i => i.SubItems[subItemIdx].Text),
				setter: v => UIRoutines.MaySet(item, i => i.SubItems[subItemIdx].Text = v));
			// The ListView is read once here, so the item must already belong to a list; disposal
			// follows the list, not the item.
			item.ListView.Disposed += (sender, args) => ret.Dispose();
			// The index in the debug name is taken at creation time and does not follow later
			// reordering.
			ret.DebugName = item.ListView.Name + "/Item[" + item.Index + "]/" + subItemIdx;
			return ret;
		}



		/// <summary>
		///  Provides a nullable ListViewItem "value" for the first selected item (the "A" key).
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="list">List.</param>
		public static HasValue<ListViewItem> SelectedItemHV(this ListView list)
		{
			var selectionBehaviour = ListViewSelectionBehaviour.Attach(list);
			// The setter only selects the given item; it never clears other selections, and a null
			// item throws.
			var ret = new HasValue<ListViewItem>(
				getter: list.SelectedItemOrNull,
				setter: lvi => lvi.Selected = true);
			// Notification comes from the attached selection behaviour rather than directly from
			// the ListView event.
			selectionBehaviour.SelectedIndexChanged += (sender, args) => ret.NotifyChanged();
			list.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = list.Name + "/SelectedItemHV";
			return ret;
		}

		/// <summary>
		///  Provides a nullable "value"  the selected combobox entry (the "A" key). 
		/// </summary>
		/// <returns>The item.</returns>
		/// <param name="comboBox">Combo box.</param>
		public static HasValue<T> SelectedItemAsHV<T>(this ComboBox comboBox)
		{
			var selectionBehaviour = ComboBoxSelectionBehaviour.Attach(comboBox);
			var ret = new HasValue<T>(
				getter: () => (T)comboBox.SelectedItem,
				setter: v => comboBox.SelectedItem = v);
			selectionBehaviour.SelectedIndexChanged += (sender, args) => ret.NotifyChanged();
			comboBox.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = comboBox.Name + "/SelectedItemAsHV";
			return ret;
		}

		/// <summary>
		/// Provides a boolean value indicating whether listview has selected item or not.
		/// </summary>
		/// <returns>The HasValue<bool>.</returns>
		/// <param name="list">List.</param>
		public static HasValue<bool> HasSelectionHV(
			this ListView list)
		{
			var ret = new HasValue<bool>(
				getter: () => list.SelectedItemOrNull() != null);
			// This reads the ListView's own SelectedIndexChanged, which can fire more than once
			// when the selection moves from one item to another.
			list.SelectedIndexChanged += (sender, args) => ret.NotifyChanged();
			list.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = list.Name + "/HasSelectionHV";
			return ret;
		}

		/// <summary>
		/// Provides a string "value" for the Text property of a TextBox.
		/// </summary>
		/// <returns>An instance of HasValue<string>.</returns>
		/// <param name="textbox">Textbox.</param>
		public static HasValue<string> TextHV(this TextBox textbox)
		{
			var ret = new HasValue<string>(
				getter: () => textbox.Text,
				setter: v => textbox.Text = v);
			textbox.TextChanged += (sender, args) => ret.NotifyChanged();
			textbox.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = textbox.Name + "/TextHV";
			return ret;
		}
		
		/// <summary>
		/// Provides a "value" either for IsEnabled property.
		/// </summary>
		/// <returns>The HasValue<bool>.</returns>
		/// <param name="control">Control.</param>
		public static HasValue<bool> EnabledHV(
			this Control control)
		{
			// Enabled has no change event here, so listeners only hear of changes made through
			// this HasValue's setter.
			var ret = new HasValue<bool>(
				getter: () => control.Enabled,
				setter: v => control.Enabled = v);
			control.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = control.Name + "/EnabledHV";
			return ret;
		}

		/// <summary>
		/// Provides a "value" for the Visible property.
		/// </summary>
		/// <returns>The HasValue<bool>.</returns>
		/// <param name="control">Control.</param>
		public static HasValue<bool> VisibleHV(
			this Control control)
		{
			var ret = new HasValue<bool>(
				getter: () => control.Visible,
				setter: v => control.Visible = v);
			control.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = control.Name + "/VisibleHV";
			return ret;
		}

		/// <summary>
		/// Provides a "value" either for IsEnabled property.
		/// </summary>
		/// <returns>The HasValue<bool>.</returns>
		/// <param name="control">Control.</param>
		public static HasValue<bool> EnabledHV(
			this ToolStripItem control)
		{
			var ret = new HasValue<bool>(
				getter: () => control.Enabled,
				setter: v => control.Enabled = v);
			control.Disposed += (sender, args) => ret.Dispose();
			ret.DebugName = control.Name + "/EnabledHV";
			return ret;
		}

		/// <summary>
		///  Transforms a HasValue "value" as follows:
		///  - maps a null source object to null target value,
		///  - for a non-null source object, provides the value of property pointed by the specified getter-lambda,
		///  - sets the property pointed by the specified setter, if required 
		/// </summary>
		/// <returns>The memeber hv.</returns>
		/// <param name="objHV">Container.</param>
		/// <param name="getter">Getter.</param>
		/// <param name="setter">Setter.</param>
		public static HasValue<TMember> MemberHV<T, TMember>(
			this HasValue<T> objHV,
			Func<T, TMember> getter,
			Action<T, TMember> setter = null)
		where T : class
		{
			// ret is captured by the setter lambda before it is assigned; the setter can only run
			// after construction, by which time ret holds the instance.
			HasValue<TMember> ret = null;
			var retForListeners =
				new HasValue<TMember>(
					getter: () => UIRoutines.MayGet(objHV.Value, getter),
					setter: v =>
						{
							// Without a setter, assignments are silently ignored and no change is
							// signalled.
							if (setter != null)
							{
								UIRoutines.MaySet(objHV.Value, obj => setter(obj, v));
								// The setter notifies itself because the member's owner is not
								// observed; only replacing objHV's value raises Changed.
								ret.NotifyChanged();
							} })
					{ DebugName = (objHV.DebugName ?? "") + "/MemberHV" };
			ret = retForListeners;
			objHV.Disposed += ret.Dispose;
			objHV.Changed += ret.NotifyChanged;
			return retForListeners;
		}

		/// <summary>
		/// Transforms a HasValue using the specified transformation and its inverse.
		/// </summary>
		/// <returns>The transform.</returns>
		/// <param name="sourceHV">Source.</param>
		/// <param name="source2TargetTransformation">Transformation.</param>
		/// <param name="target2SourceTransformation">Transformation back.</param>
		/// <typeparam name="S">The 1st type parameter.</typeparam>
		/// <typeparam name="T">The 2nd type parameter.</typeparam>
		public static HasValue<T> Transform<S, T>(
			this HasValue<S> sourceHV,
			Func<S, T> source2TargetTransformation,
			Func<T, S> target2SourceTransformation = null)
		{
			// With no inverse transformation the result is read-only.
			HasValue<T> ret = target2SourceTransformation == null ?
				new HasValue<T>(
					getter: () => source2TargetTransformation(sourceHV.Value)
				) :
				new HasValue<T>(
					getter: () => source2TargetTransformation(sourceHV.Value),
					setter: v => sourceHV.Value = target2SourceTransformation(v)
				);
			// Every source change is forwarded, even when the transformed value stays the same.
			sourceHV.Changed += ret.NotifyChanged;
			sourceHV.Disposed += ret.Dispose;
			ret.DebugName = (sourceHV.DebugName ?? "") + "!transform";
			return ret;
		}

		/// <summary>
		/// Wraps an ordinary HasValue to produce a HasValueWithThrottledChanges.
		/// </summary>
		/// <returns>The wrapped HasValue.</returns>
		/// <param name="source">Source.</param>
		/// <typeparam name="T">The value type.</typeparam>
		public static HasValueWithThrottledChanges<T> WithThrottledChanges<T>(this HasValue<T> source)
		{
			return new HasValueWithThrottledChanges<T>(source);
		}

		/// <summary>
		/// Main purpose of such a combination is to obtain the "And" value of two boolean hvs.
		/// </summary>
		/// <returns>The with value.</returns>
		/// <param name="sourceHV">Source.</param>
		/// <param name="combineWithHV">Combine with.</param>
		public static HasValue<bool> And(this HasValue<bool> sourceHV, HasValue<bool> combineWithHV)
		{
			var ret = new HasValue<bool>(
				() => sourceHV.Value && combineWithHV.Value);
			// The result is disposed as soon as either operand is disposed.
			sourceHV.Disposed += ret.Dispose;
			combineWithHV.Disposed += ret.Dispose;
			sourceHV.Changed += ret.NotifyChanged;
			combineWithHV.Changed += ret.NotifyChanged;
			// For example, names "a" and "b" give "a & b".
			ret.DebugName = (sourceHV.DebugName ?? "") + " & " + combineWithHV.DebugName;
			return ret;
		}

		/// <summary>
		///  Negates a HasValue<bool>, i.e. returns a "!<source hv value>" HasValue<bool>
		/// </summary>
		/// <returns>The not.</returns>
		/// <param name="sourceHV">Source.</param>
		public static HasValue<bool> Not(this HasValue<bool> sourceHV)
		{
			var ret = new HasValue<bool>(
				getter: () => !sourceHV.Value,
				setter: v => sourceHV.Value = !v);
			sourceHV.Disposed += ret.Dispose;
			sourceHV.Changed += ret.NotifyChanged;
			ret.DebugName = (sourceHV.DebugName ?? "") + "@Not";
			return ret;
		}
	}
}
