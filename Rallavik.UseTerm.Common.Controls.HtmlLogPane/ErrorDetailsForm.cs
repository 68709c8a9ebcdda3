/*
 * Shows one log message's details in a popup page whose script calls back into the owning LogPane.
 * The constructor loads a shared template into the browser. ShowErrorDetails then has script fill
 * the template, sizes the window to the filled dialog, saves the message id, and shows the form
 * owned by the pane's parent form. That saved id is how Message, the copy menu, Ctrl+C and
 * Ctrl+Insert find the message in the pane's list. When the user closes the form it is only
 * hidden, so it can be shown again.
 */
namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System.Windows.Forms;

    internal partial class ErrorDetailsForm : Form
    {
        #region Fields

        /// <summary>
        /// Template text shared by every instance and filled once by Html.
        /// </summary>
        private static string html;

        private LogPane logPane;

        private string messageId;

        #endregion

        #region Constructors and Destructors

        public ErrorDetailsForm(LogPane logPane)
        {
            InitializeComponent();
            this.logPane = logPane;

            this.webBrowser1.AllowWebBrowserDrop = false;
            this.webBrowser1.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser1.ObjectForScripting = logPane.HtmlEventCatcher;
            this.webBrowser1.AllowNavigation = false;
            this.webBrowser1.WebBrowserShortcutsEnabled = false;
            this.webBrowser1.ScrollBarsEnabled = true;
            this.webBrowser1.PreviewKeyDown += this.webBrowser1_PreviewKeyDown;

            this.webBrowser1.DocumentText = Html;
            this.Text = HtmlRes.MessageDetails;
        }

        #endregion

        #region Properties

        private static string Html
        {
            get
            {
                if (html == null)
                {
                    // Locks on typeof(LogPane), the same object LogPane's own template getter
                    // locks on, so the two first loads run one at a time.
                    lock (typeof(LogPane))
                    {
                        if (html == null)
                        {
                            html = Utils.LoadPage(typeof(ErrorDetailsForm).Namespace + ".Design.HTMLErrorDetailsPage.htm");
                        }
                    }
                }

                return html;
            }
        }

        public LogPaneMessage Message
        {
            get
            {
                // The id is set only by ShowErrorDetails, so this lookup is meaningful only after
                // that call.
                return this.logPane.Messages[this.messageId];
            }
        }

        #endregion

        #region Public Methods

        public void ShowErrorDetails(object id, object text, object severity, object techDetails, object timestamp)
        {
            Utils.EnsureLoaded(this.webBrowser1);

            HtmlDocument doc = this.webBrowser1.Document;

            doc.InvokeScript("putErrorDetails", new[] { id, text, severity, techDetails, timestamp });
            // Lets the browser process the script's changes before the dialog's scroll size is
            // read.
            Application.DoEvents();
            var r = this.webBrowser1.Document.GetElementById("dialog").ScrollRectangle;

            // Adds frame padding to the content size; a 580 by 220 dialog gives a 607 by 251
            // window.
            this.Width = r.Width + 27;
            this.Height = r.Height + 31;
            this.messageId = (string)id;
            this.Show(((ContainerControl)this.logPane.GetContainerControl()).ParentForm);
        }

        #endregion

        #region Private Methods

        private void ErrorDetailsForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling keeps the form alive, so the pane's cached instance can be shown
                // again.
                e.Cancel = true;
                this.Hide();
            }
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            this.logPane.CopyItemToBuffer(this.Message);
        }

        private void webBrowser1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {
            switch (e.KeyCode)
            {
                case Keys.Escape:
                    this.Hide();
                    break;

                case Keys.C:
                case Keys.Insert:
                    if (e.Control)
                    {
                        this.logPane.CopyItemToBuffer(this.Message);
                    }

                    break;
            }
        }

        #endregion
    }

}
