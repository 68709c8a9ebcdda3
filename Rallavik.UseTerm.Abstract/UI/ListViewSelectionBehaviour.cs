using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.UI
{
	public class ListViewSelectionBehaviour
	{
		private readonly ListView listView;

		public event EventHandler SelectedIndexChanged;

		private static readonly ConditionalWeakTable<ListView, ListViewSelectionBehaviour> attached = new ConditionalWeakTable<ListView, ListViewSelectionBehaviour>();

		/// <summary>
		/// One behaviour a list, so that SelectedItemsClear reaches every listener of the list.
		/// </summary>
		public static ListViewSelectionBehaviour Attach(ListView listView)
		{
			return attached.GetValue(listView, list => new ListViewSelectionBehaviour(list));
		}

		private ActionScope clearing = new ActionScope();

		public ListViewSelectionBehaviour(ListView listView)
		{
			this.listView = listView;

			// Forwards every change except the passing deselection of a non-empty list while the
			// selection moves, unless it comes from SelectedItemsClear.
			this.listView.SelectedIndexChanged += (sender, args) =>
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
			clearing.Dive(() => listView.SelectedItems.Clear());
		}

		private bool SelectedIndexChangedIsDeselection()
		{
			return !clearing.Inside && listView.Items.Count != 0 && listView.SelectedItems.Count == 0;
		}
	}
}
