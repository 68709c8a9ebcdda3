/*
 * Wraps a combo box's SelectedIndexChanged and swallows deselections, where the index becomes -1
 * while items exist. A clear made through SelectedItemsClear runs inside an ActionScope, so it
 * still raises the event.
 */
using System;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.UI
{
	public class ComboBoxSelectionBehaviour
	{
		private readonly ComboBox comboBox;

		public event EventHandler SelectedIndexChanged;

		public static ComboBoxSelectionBehaviour Attach(ComboBox comboBox)
		{
			return new ComboBoxSelectionBehaviour(comboBox);
		}

		private ActionScope clearing = new ActionScope();

		public ComboBoxSelectionBehaviour(ComboBox comboBox)
		{
			this.comboBox = comboBox;

			this.comboBox.SelectedIndexChanged += (sender, args) =>
			{
				if (!SelectedIndexChangedIsDeselection())
				{
					if (SelectedIndexChanged != null)
						SelectedIndexChanged(sender, args);
				}
			};
		}

		public void SelectedItemsClear()
		{
			clearing.Dive(() => comboBox.SelectedItem = null);
		}

		private bool SelectedIndexChangedIsDeselection()
		{
			// Example: with 3 items, an index of -1 and no clearing in progress, this returns true
			// and the event is suppressed. With an empty list it returns false and the event is
			// passed on.
			return !clearing.Inside && comboBox.Items.Count != 0 && comboBox.SelectedIndex < 0;
		}

		protected virtual void OnSelectedIndexChanged()
		{
			var handler = SelectedIndexChanged;
			if (handler != null) 
				handler(this, EventArgs.Empty);
		}
	}
}
