/*
 * Connects ribbon buttons to commands from the controller. Each RibbonButtonCommand forwards
 * clicks to an underlying command's RunIfCan and mirrors its CanRun state. When the underlying
 * command raises CanRunInvalidated, the wrapper re-raises the event and then sets the control's
 * Enabled flag. RibbonController builds one wrapper for each of seven ribbon buttons when it is
 * constructed.
 */
using System;
using Microsoft.Office.Tools.Ribbon;
using Rallavik.UseTerm.Abstract.Commands;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Common.Controls;

namespace UseTermWordAddin.UI
{
    /// <summary>
    /// Adapter between one ribbon control and one command; CanRun and RunIfCan simply delegate to
    /// the wrapped command.
    /// </summary>
    public class RibbonButtonCommand : Command
    {
        public event EventHandler CanRunInvalidated;

        private readonly Command underlyingCommand;
        private readonly RibbonControl control;


        private RibbonButton Button
        {
            get { return this.control as RibbonButton; }
        }


        private RibbonSplitButton SplitButton
        {
            get { return this.control as RibbonSplitButton; }
        }


        public RibbonButtonCommand(RibbonButton button, Command underlyingCommand)
            : this((RibbonControl) button, underlyingCommand)
        {
        }


        public RibbonButtonCommand(RibbonSplitButton splitButton, Command underlyingCommand)
            : this((RibbonControl) splitButton, underlyingCommand)
        {
        }


        /// <summary>
        /// Only the two public constructors call this one, so the control is a RibbonButton or a
        /// RibbonSplitButton, and when the Button cast gives null the SplitButton cast does not.
        /// </summary>
        private RibbonButtonCommand(RibbonControl control, Command underlyingCommand)
        {
            Rallavik.UseTerm.Framework.DesignByContract.Preconditions.NotNull(control, "control");
            Rallavik.UseTerm.Framework.DesignByContract.Preconditions.NotNull(underlyingCommand,
                                                                               "underlyingCommand");

            this.underlyingCommand = underlyingCommand;
            this.control = control;

            // Unsubscribing on dispose stops the underlying command from calling back into a
            // wrapper whose control is gone.
            this.control.Disposed += this.Control_Disposed;

            if (this.Button != null)
            {
                this.Button.Click += (sender, args) => RunIfCan();
            }
            else
            {
                this.SplitButton.Click += (sender, args) => RunIfCan();
            }

            underlyingCommand.CanRunInvalidated += this.underlyingCommand_CanRunInvalidated;
            // Raised once at construction so the control's Enabled state matches CanRun before any
            // invalidation arrives.
            OnCanRunInvalidated();
        }


        public bool CanRun
        {
            get { return this.underlyingCommand.CanRun; }
        }


        public bool RunIfCan()
        {
            return this.underlyingCommand.RunIfCan();
        }


        private void Control_Disposed(object sender, EventArgs e)
        {
            this.underlyingCommand.CanRunInvalidated -= this.underlyingCommand_CanRunInvalidated;
        }


        private void underlyingCommand_CanRunInvalidated(object sender, EventArgs e)
        {
            OnCanRunInvalidated();
        }


        private void OnCanRunInvalidated()
        {
            // Copying the delegate to a local keeps a concurrent unsubscribe from nulling it
            // between the check and the call.
            var handler = this.CanRunInvalidated;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }

            // Enabled is refreshed after the listeners run, reading CanRun from the underlying
            // command each time.
            this.control.Enabled = CanRun;
        }
    }


    public class RibbonController
    {
        private readonly Ribbon1 ribbon;
        private readonly Controller controller;


        public RibbonController(Ribbon1 ribbon, Controller controller)
        {
            Rallavik.UseTerm.Framework.DesignByContract.Preconditions.NotNull(ribbon, "ribbon");
            Rallavik.UseTerm.Framework.DesignByContract.Preconditions.NotNull(controller, "controller");

            this.ribbon = ribbon;
            this.controller = controller;


            // The wrappers are not stored in fields; they stay reachable through the Click
            // handlers on the ribbon buttons and the handlers on the controller's commands, which
            // keep each button's Enabled state in sync until its control is disposed.
            var insertTermCommand = new RibbonButtonCommand(ribbon.insertTerm, controller.InsertTermCommand);
            var insertSubTermCommand = new RibbonButtonCommand(ribbon.insertSubTerm, controller.InsertSubTermCommand);
            var useTermCommand = new RibbonButtonCommand(ribbon.useTerm, controller.InsertTermReferenceCommand);
            var selectPrevTermCommand = new RibbonButtonCommand(ribbon.selectPrevTerm, controller.SelectPrevTermCommand);
            var selectNextTermCommand = new RibbonButtonCommand(ribbon.selectNextTerm, controller.SelectNextTermCommand);
            var deleteTermCommand = new RibbonButtonCommand(ribbon.deleteTerms, controller.DeleteTermsCommand);
            var resyncTermDescrCommand = new RibbonButtonCommand(ribbon.resyncTermDescr,
                                                                 controller.ResyncTermDescrCommand);
        }
    }
}
