/*
 * Ties a WinForms button to a command. Clicking runs the command if it can. The button's Enabled
 * state follows CanRun and is refreshed whenever the underlying command signals a change, and this
 * class raises its own CanRunInvalidated at the same moments.
 */
using System;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.Commands;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI
{
	public class ButtonCommand : Command
	{
		private readonly Command underlyingCommand;

		public event EventHandler CanRunInvalidated;

		public Button Control { get; protected set; }

		public ButtonCommand(Button control, Command underlyingCommand)
		{
			Preconditions.NotNull(control, "control");
			Preconditions.NotNull(underlyingCommand, "underlyingCommand");

			this.underlyingCommand = underlyingCommand;
			Control = control;
			Control.Disposed += Control_Disposed;
			Control.Click += (sender, args) => RunIfCan();
			underlyingCommand.CanRunInvalidated += underlyingCommand_CanRunInvalidated;
			// This call sets the button's Enabled state right away, before any change is
			// signalled.
			OnCanRunInvalidated();
		}

		public bool CanRun
		{
			get { return underlyingCommand.CanRun; }
		}

		public bool RunIfCan()
		{
			return underlyingCommand.RunIfCan();
		}

		private void Control_Disposed(object sender, EventArgs e)
		{
			// Unsubscribing on dispose stops the underlying command from reaching a disposed
			// button.
			underlyingCommand.CanRunInvalidated -= underlyingCommand_CanRunInvalidated;
		}

		private void underlyingCommand_CanRunInvalidated(object sender, EventArgs e)
		{
			OnCanRunInvalidated();
		}

		private void OnCanRunInvalidated()
		{
			var handler = CanRunInvalidated;
			if (handler != null)
				handler(this, EventArgs.Empty);

			// Listeners are notified before Enabled is updated.
			Control.Enabled = CanRun;
		}
	}
}
