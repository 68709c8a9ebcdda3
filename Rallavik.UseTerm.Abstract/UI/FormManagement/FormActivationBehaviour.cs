/*
 * Keeps the FormManager's active form in step with this form: activation sets it, and closing
 * clears it only if this form is still the active one.
 */
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.UI.FormManagement;
using CommonServiceLocator;

namespace Rallavik.UseTerm.Abstract.UI.FormManagement
{
	public class FormActivationBehaviour
	{
		private FormManager FormManager
		{
			// The manager is looked up on every use, so it only needs to be registered by the time
			// an event fires.
			get { return ServiceLocator.Current.GetInstance<FormManager>(); }
		}

		public static FormActivationBehaviour Attach(Form form)
		{
			return new FormActivationBehaviour(form);
		}

		public FormActivationBehaviour(Form form)
		{
			form.Activated += (sender, args) => FormManager.ActiveForm = form;
			form.FormClosed += (sender, args) =>
			{
				if (FormManager.ActiveForm == form)
				{
					FormManager.ActiveForm = null;
				}
			};
		}
	}
}
