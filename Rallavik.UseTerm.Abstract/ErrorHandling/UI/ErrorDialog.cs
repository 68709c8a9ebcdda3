using System.Linq;
using System.Windows.Forms;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;

namespace Rallavik.UseTerm.Abstract.ErrorHandling.UI
{
    /// <summary>
    /// Modeless window that lists errors and warnings, with their links, in a log pane.
    /// </summary>
    public class ErrorDialog : Form
    {
        public LogPane logPane1;

        public ErrorDialog()
        {
            logPane1 = new LogPane { Dock = DockStyle.Fill, Name = "logPane1" };
            Controls.Add(logPane1);
            Text = "Errors";
            Width = 600;
            Height = 300;
            ShowInTaskbar = false;
            logPane1.DocumentCompleted += (sender, args) => ShowWaitingMessages();
        }

        /// <summary>
        /// The pane's page loads after the window is created; until it has loaded, messages wait in
        /// the pane's list and are shown when it completes.
        /// </summary>
        public void AddMessage(LogPaneMessage message)
        {
            if (logPane1.ReadyState == WebBrowserReadyState.Complete)
                logPane1.AddMessage(message);
            else
                logPane1.Messages.Add(message);
        }

        private void ShowWaitingMessages()
        {
            var waiting = logPane1.Messages.ToArray();
            logPane1.Messages.Clear();
            foreach (var message in waiting)
                logPane1.AddMessage(message);
        }
    }
}
