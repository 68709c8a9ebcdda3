/*
 * Collects log pane messages into one lazily created error dialog, shows it over the active form
 * when it is hidden, and passes clicks on active text in its log pane on to subscribers of
 * ActiveTextClicked.
 */
using System.Windows.Forms;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract.ErrorHandling.UI;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;

namespace Rallavik.UseTerm.Abstract.ErrorHandling
{
	public class UserInformer
	{
		public event ActiveTextClickedDelegate ActiveTextClicked;
		
		#region Private fields
		
		private ErrorDialog dialog;
		
		#endregion

		#region Private properties
		
		protected ErrorDialog Dialog
		{
			get
			{
				if (dialog == null)
				{
					dialog = new ErrorDialog();
					// On close the click handler is detached and the field cleared, so the next
					// access to Dialog builds a new dialog instead of reusing the closed one.
					dialog.FormClosed += (sender, args) =>
						{
							dialog.logPane1.ActiveTextClicked -= OnActiveTextClicked;
							dialog = null;
						};
					dialog.logPane1.ActiveTextClicked += OnActiveTextClicked;
				}
				return dialog;
			}
		}
		
		#endregion

		public void AddMessage(LogPaneMessage message)
		{
			Dialog.AddMessage(message);
			if (!Dialog.Visible)
			{
				Dialog.Show(UIRoutines.TryGetActiveForm());
			}
			Dialog.Activate();
		}
		
		protected virtual void OnActiveTextClicked(ActiveTextClickedEventArgs eventargs)
		{
			if (ActiveTextClicked != null)
				ActiveTextClicked(eventargs);
		}
	}
}
