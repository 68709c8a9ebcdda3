namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System;
    using System.CodeDom.Compiler;
    using System.IO;
    using System.Text;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    #region Public Delegates

    /// <summary>
    ///     Method signature for handling clicks to active text in the control.
    /// </summary>
    /// <param name="eventArgs">Event details.</param>
    public delegate void ActiveTextClickedDelegate(ActiveTextClickedEventArgs eventArgs);

    #endregion

    /// <summary>
    ///     The WinForms control (simple log viewer) based on the MS WebBrowser control.
    /// </summary>
    public partial class LogPane : WebBrowser
    {
        #region Static Fields

        /// <summary>
        /// Matches "&lt;a", whitespace, the attributes, the link text and the first closing
        /// &lt;/a&gt;. The "other" group holds everything after the whitespace, so the tag can be
        /// rebuilt with an onclick handler. Singleline lets link text span lines.
        /// </summary>
        private static Regex aRegex =
            new Regex(@"<a(?<empty>\s+)(?<other>[^<>]*>((?!\</a\>).)*</a>)", 
                      RegexOptions.IgnoreCase | RegexOptions.ExplicitCapture | RegexOptions.Compiled
                      | RegexOptions.Singleline);

        #endregion

        #region Fields

        /// <summary>
        ///     Event indicates a click to active text in the control. See also <see cref="LogPaneMessage.CreateHyperlink" />.
        /// </summary>
        public event ActiveTextClickedDelegate ActiveTextClicked;

        /// <summary>
        /// Page markup shared by all panes, loaded once.
        /// </summary>
        private static string html;

        private HtmlEventCatcher htmlEventCatcher;

        private ErrorDetailsForm errorDetailsForm;

        private LogPaneMessages logItems;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LogPane" /> class.
        /// </summary>
        public LogPane()
        {
            // NOTE: object must be assigned before call to Html
            this.htmlEventCatcher = new HtmlEventCatcher(this);
            this.ObjectForScripting = this.htmlEventCatcher;

            this.InitializeComponent();

            this.DocumentText = Html;
            this.logItems = new LogPaneMessages(); // must be created after call to  this.DocumentText
        }

        #endregion

        #region Properties

        /// <summary>
        ///     Gets the content of the pane as plain text.
        /// </summary>
        public string AsString
        {
            // One line per message: the timestamp to milliseconds, a space, then the text with
            // links rewritten. Technical details are left out.
            get
            {
                string lRes = string.Empty;
                const string newLine = "\r\n";

                foreach (var i in this.logItems)
                {
                    string ln = string.Format("{0} {1}", i.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"), 
                                              this.ProcessATags(i.Text));
                    lRes = lRes + ln + newLine;
                }

                return lRes;
            }
        }

        /// <summary>
        /// Same double-checked load as ErrorDetailsForm.Html, using the same lock object.
        /// </summary>
        private static string Html
        {
            get
            {
                if (html == null)
                {
                    lock (typeof(LogPane))
                    {
                        if (html == null)
                        {
                            html = Utils.LoadPage("Rallavik.UseTerm.Common.Controls.HtmlLogPane.Design.HTMLPage.htm");
                        }
                    }
                }

                return html;
            }
        }

        internal HtmlEventCatcher HtmlEventCatcher
        {
            get
            {
                return this.htmlEventCatcher;
            }
        }

        /// <summary>
        /// Created on first use and kept. The form hides instead of closing on a user close, so
        /// this one instance serves every details request.
        /// </summary>
        internal ErrorDetailsForm ErrorDetailsForm
        {
            get
            {
                if (this.errorDetailsForm == null)
                {
                    this.errorDetailsForm = new ErrorDetailsForm(this);
                }

                return this.errorDetailsForm;
            }
        }

        /// <summary>
        ///     Gets the messages in the log pane.
        /// </summary>
        public LogPaneMessages Messages
        {
            get
            {
                return this.logItems;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Sets up the browser options when the control layout is initialized.
        /// </summary>
        protected override void InitLayout()
        {
            base.InitLayout();

            // The pane only shows its generated page: no drops, no navigation, no browser menu and
            // no scroll bars. Browser shortcuts stay enabled here, unlike in the details form.
            this.AllowWebBrowserDrop = false;
            this.IsWebBrowserContextMenuEnabled = false;
            this.AllowNavigation = false;
            this.WebBrowserShortcutsEnabled = true;
            this.ScrollBarsEnabled = false;
        }

        #endregion

        #region Public Methods

        /// <summary>
        ///     Adds new message to the log pane.
        /// </summary>
        /// <param name="msg">The message item.</param>
        public void AddMessage(LogPaneMessage msg)
        {
            // Added to the collection before the page. A duplicate id throws here, before anything
            // is shown.
            this.logItems.Add(msg);

            string lText = this.ProcessATags(msg.Text);
            string lTd = this.ProcessATags(msg.TechnicalDetails);

            // addLogItem exists only after the page has loaded.
            Utils.EnsureLoaded(this);
            // Line breaks become <br> only when the text is longer than two characters and neither
            // starts with '<' nor ends with '>'. Text that looks like markup keeps its raw breaks.
            if (!(string.IsNullOrEmpty(lText) || lText.Length <= 2) && lText.Substring(0, 1) != "<"
                && lText.Substring(lText.Length - 1, 1) != ">")
            {
                lText = lText.Replace("\r\n", "<br>").Replace("\r", "<br>");
            }

            // The timestamp goes to the script as fixed-format text with milliseconds. Severity
            // and Indent are passed as values.
            this.Document.InvokeScript(
                "addLogItem", 
                new object[]
                    {
                        msg.Id, msg.Severity, lText, string.IsNullOrEmpty(lTd)
                                                         ? null
                                                         : lTd.Replace("\r\n", "<br>").Replace("\r", "<br>"),
                        msg.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"), msg.Indent
                    });
        }

        /// <summary>
        ///     Clears the log.
        /// </summary>
        public void Clear()
        {
            // The page and the collection are cleared together, so ids in the page keep matching
            // logItems.
            this.Document.InvokeScript("clear");
            this.logItems.Clear();
        }

        /// <summary>
        ///     Saves the pane content as a text file. Each message is saved in 3 lines: timestamp and text on the first line;
        ///     technical details on the second line.
        /// </summary>
        /// <param name="fileName">
        ///     The file name to save in.
        /// </param>
        public void SaveMessagesAsText(string fileName)
        {
            // Overwrites any existing file. For each message the layout is: timestamp and text; if
            // details are present, an empty line and the details indented six spaces; then an
            // empty line. One more empty line ends the file.
            var wr = new StreamWriter(fileName);
            try
            {
                foreach (LogPaneMessage msg in this.logItems)
                {
                    string lMsg = string.Format("{0} {1}", 
                                                msg.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff"), 
                                                this.ProcessATags(msg.Text));
                    wr.WriteLine(lMsg);
                    if (!string.IsNullOrEmpty(msg.TechnicalDetails))
                    {
                        wr.WriteLine();
                        wr.WriteLine("      " + msg.TechnicalDetails);
                    }

                    wr.WriteLine();
                }

                wr.WriteLine();
            }
            finally
            {
                // The file is closed even when a write fails.
                wr.Close();
            }
        }

        /// <summary>
        ///     Gets the item currently highlighted (selected) in the pane.
        /// </summary>
        /// <returns>The selected message.</returns>
        /// <remarks>If no item is selected the method returns null.</remarks>
        public LogPaneMessage GetSelectedItem()
        {
            // With no selection the script result is not a string, and null is returned.
            string lRes = this.Document.InvokeScript("getSelectedItemId") as string;
            if (lRes != null)
            {
                // Throws if the page reports an id that is not in logItems.
                return this.logItems[lRes];
            }

            return null;
        }

        /// <summary>
        ///     Copies the specified item and all its child items in the pane to the clipboard in a textual form.
        /// </summary>
        /// <param name="msg">The message to copy.</param>
        public void CopyItemToBuffer(LogPaneMessage msg)
        {
            var sb = new StringBuilder(1000);
            // Two spaces per indent level, taken from each message's Indent, so the copied text
            // mirrors the nesting shown in the pane.
            using (var indentedWriter = new IndentedTextWriter(new StringWriter(sb), "  "))
            {
                indentedWriter.Indent = msg.Indent;
                this.OutMessage(msg, indentedWriter);
                LogPaneMessages nested = this.GetNestedMessages(msg);
                foreach (var item in nested)
                {
                    indentedWriter.Indent = item.Indent;
                    indentedWriter.WriteLine("-----------------------------");
                    this.OutMessage(item, indentedWriter);
                }

                // The closing rule is written at column zero, whatever the depth of the last
                // child.
                indentedWriter.Indent = 0;
                indentedWriter.WriteLine("=========================================================================");
            }

            // The clipboard needs an STA thread, and Utils runs the copy on one.
            Utils.CopyToClipboard(sb.ToString(), TextDataFormat.UnicodeText);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Rebuilds the tag with onclick placed before the remaining attributes. For example, &lt;a
        /// href='x'&gt;y&lt;/a&gt; becomes &lt;a onclick="onClicked(this);"
        /// href='x'&gt;y&lt;/a&gt;.
        /// </summary>
        private static string ProcessATag(Match match)
        {
            return "<a onclick=\"onClicked(this);\" " + match.Groups["other"];
        }

        private string ProcessATags(string txt)
        {
            // Null and empty text pass through unchanged.
            return string.IsNullOrEmpty(txt) ? txt : aRegex.Replace(txt, ProcessATag);
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Raises the <see cref="Control.VisibleChanged" /> event.
        /// </summary>
        /// <param name="e">An <see cref="EventArgs" /> that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // The details popup is hidden whenever the pane becomes visible. Checking the field
            // avoids creating a form only to hide it.
            if (this.Visible)
            {
                if (this.errorDetailsForm != null)
                {
                    this.ErrorDetailsForm.Hide();
                }
            }

            base.OnVisibleChanged(e);
        }

        #endregion

        #region Methods

        internal void OnActiveTextClicked(ActiveTextClickedEventArgs eventArgs)
        {
            if (this.ActiveTextClicked != null)
            {
                this.ActiveTextClicked(eventArgs);
            }
        }

        internal void OnHideErrorDetails()
        {
            // Goes through the property, so the form is created first if it does not exist yet.
            this.ErrorDetailsForm.Hide();
        }

        internal void OnShowErrorDetails(object id, object text, object severity, object techDetails, object timestamp)
        {
            this.ErrorDetailsForm.ShowErrorDetails(id, text, severity, techDetails, timestamp);
        }

        internal void OnCopyItemToBuffer(string itemId)
        {
            // Throws if itemId is not in the pane.
            LogPaneMessage msg = this.logItems[itemId];
            this.CopyItemToBuffer(msg);
        }

        private void OutMessage(LogPaneMessage msg, IndentedTextWriter wr)
        {
            wr.Write("Timestamp:   ");
            // The timestamp uses the current culture's default format, unlike the fixed format
            // used by AsString.
            wr.WriteLine(msg.Timestamp);
            wr.Write("Severity:    ");
            wr.WriteLine(msg.Severity);
            wr.Write("Text:        ");
            wr.WriteLine(msg.Text);
            wr.Write("Tech details:");
            wr.WriteLine(msg.TechnicalDetails);
        }

        /// <summary>
        /// The children are the run of messages right after outerMsg that have a larger Indent. The
        /// first message at the same or a smaller Indent ends the run. For example, with indents
        /// 0,1,2,1,0 starting at the first message, the next three are returned. A message not in
        /// the pane yields an empty collection.
        /// </summary>
        private LogPaneMessages GetNestedMessages(LogPaneMessage outerMsg)
        {
            var res = new LogPaneMessages();
            int outerIdx = this.logItems.IndexOf(outerMsg);
            if (outerIdx >= 0)
            {
                for (int i = outerIdx + 1; i < this.logItems.Count; i++)
                {
                    var item = this.logItems[i];
                    if (item.Indent <= outerMsg.Indent)
                    {
                        break;
                    }

                    res.Add(item);
                }
            }

            return res;
        }

        private void contextMenuStrip1_ItemClicked(object sender, ToolStripItemClickedEventArgs e)
        {
            // Only the copy item acts, and nothing happens when no message is selected.
            if (e.ClickedItem == this.copyMenuItem)
            {
                LogPaneMessage msg = this.GetSelectedItem();
                if (msg != null)
                {
                    this.CopyItemToBuffer(msg);
                }
            }
        }

        #endregion
    }
}
