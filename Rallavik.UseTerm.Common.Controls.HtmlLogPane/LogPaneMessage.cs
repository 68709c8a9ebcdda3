namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System;
    using System.Web;

    #region Enums and Public Types

    /// <summary>
    ///     Determines the severity (criticality) of a <see cref="LogPaneMessage" />.
    /// </summary>
    public enum LogPaneMessageSeverities
    {
        /// <summary>
        ///     Informational severity.
        /// </summary>
        Information = 0, 

        /// <summary>
        ///     Warning severity.
        /// </summary>
        Warning, 

        /// <summary>
        ///     Error severity.
        /// </summary>
        Error
    }

    #endregion

    /// <summary>
    ///     Class describes a log pane message.
    /// </summary>
    public class LogPaneMessage
    {
        #region Static Fields

        /// <summary>
        /// Shared by all messages. It yields the default ids "1", "2", and so on, in creation
        /// order.
        /// </summary>
        private static int id_counter;

        #endregion

        #region Fields

        /// <summary>
        /// This is the key in LogPaneMessages, so it must be distinct within one pane.
        /// </summary>
        private string id;

        private int indent;

        private LogPaneMessageSeverities severity;

        private string text;

        private string technicalDetails;

        private DateTime timestamp;

        #endregion

        #region Constructors and Destructors

        /// <summary>
        ///     Initializes a new instance of the <see cref="LogPaneMessage" /> class. The constructor sets <see cref="Text" />
        ///     and
        ///     <see cref="TechnicalDetails" /> properties to the values from the <see cref="Exception" /> object
        ///     <paramref name="ex" />.
        /// </summary>
        /// <param name="ex">
        ///     The <see cref="Exception" /> object to be used to fill the text and technical details
        ///     properties.
        /// </param>
        /// <exception cref="ArgumentNullException">ex parameter is null reference.</exception>
        public LogPaneMessage(Exception ex)
            : this(ex, 0)
        {
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LogPaneMessage" /> class. The constructor sets <see cref="Text" />
        ///     and
        ///     <see cref="TechnicalDetails" /> properties to the values from the <see cref="Exception" /> object
        ///     <paramref name="ex" />.
        /// </summary>
        /// <param name="ex">
        ///     The <see cref="Exception" /> object to be used to fill the text and technical details
        ///     properties.
        /// </param>
        /// <param name="indent">
        ///     The message visual indentation level. Default is zero.
        /// </param>
        /// <exception cref="ArgumentNullException">ex parameter is null reference.</exception>
        public LogPaneMessage(Exception ex, int indent)
            : this()
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            this.text = ex.Message;
            // Exception text is HTML-encoded, so a stack trace containing < or & shows literally
            // in the page.
            this.SetTechnicalDetailsHtmlEncoded(ex.ToString());
            this.indent = indent;
            // Messages built from an exception are always Error.
            this.severity = LogPaneMessageSeverities.Error;
        }

        /// <summary>
        ///     Initializes a new instance of the <see cref="LogPaneMessage" /> class.
        /// </summary>
        /// <remarks>The constructor sets the <see cref="Id" /> property to a unique artificial value.</remarks>
        public LogPaneMessage()
        {
            // Every constructor runs this, so each message gets a fresh id and the local creation
            // time.
            this.id = GetNextId();
            this.timestamp = DateTime.Now;
        }

        #endregion

        #region Public Properties

        /// <summary>
        ///     Gets the unique identifier of the message.
        /// </summary>
        public string Id
        {
            get
            {
                return this.id;
            }

            // Changing Id after the message is in a LogPaneMessages does not change the key that
            // collection stored for it.
            set
            {
                this.id = value;
            }
        }

        /// <summary>
        ///     Gets the visual hierarchy level. Valid value is 0 or greater.
        /// </summary>
        public int Indent
        {
            get
            {
                return this.indent;
            }

            // Not range-checked here. The pane treats the following messages with a larger Indent
            // as children of this one.
            set
            {
                this.indent = value;
            }
        }

        /// <summary>
        ///     Gets the timestamp for the message.
        /// </summary>
        public DateTime Timestamp
        {
            get
            {
                return this.timestamp;
            }

            set
            {
                this.timestamp = value;
            }
        }

        /// <summary>
        ///     Gets the severity of the message.
        /// </summary>
        public LogPaneMessageSeverities Severity
        {
            get
            {
                return this.severity;
            }

            set
            {
                this.severity = value;
            }
        }

        /// <summary>
        ///     Gets the user-oriented text of the message.
        /// </summary>
        public string Text
        {
            get
            {
                return this.text;
            }

            set
            {
                this.text = value;
            }
        }

        /// <summary>
        ///     Gets more technical details of the message, optional.
        /// </summary>
        public string TechnicalDetails
        {
            get
            {
                return this.technicalDetails;
            }

            set
            {
                this.technicalDetails = value;
            }
        }

        #endregion

        #region Public Methods and Operators

        /// <summary>
        ///     Sets the property <see cref="TechnicalDetails" /> with HTML encoded text. Please use this
        ///     method whenever text data may contain symbols unsafe for HTML/XML.
        /// </summary>
        /// <param name="technicalDetails">
        ///     The details to be saved in <see cref="TechnicalDetails" /> as encoded string.
        /// </param>
        /// <remarks>
        ///     <see cref="LogPane" /> can interpret text efficiently only if it does not contain HTML.
        ///     So if you're going to put HTML tags in the message's <see cref="Text" />, use method
        ///     <see cref="LogPane.AddMessage" /> to put pure text.
        /// </remarks>
        public void SetTechnicalDetailsHtmlEncoded(string technicalDetails)
        {
            // Only this method encodes. Assigning TechnicalDetails directly stores the text as
            // given, and the pane renders it as HTML.
            this.technicalDetails = HttpUtility.HtmlEncode(technicalDetails);
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Creates HTML hyperlink with target to <paramref name="link" />. Please use this
        ///     method whenever text data may contain symbols unsafe for HTML/XML.
        /// </summary>
        /// <param name="link">The link string.</param>
        /// <param name="text">
        ///     The visible text to be displayed for the generated link.
        /// </param>
        /// <remarks>
        ///     <see cref="LogPane" /> can interpret text efficiently only if it does not contain HTML.
        ///     So if you're going to put HTML tags in the message's <see cref="Text" />, use method
        ///     <see cref="LogPane.AddMessage" /> to put pure text.
        /// </remarks>
        public static string CreateHyperlink(string link, string text)
        {
            // Neither argument is encoded. For example, ("x.htm", "open") gives <a
            // href='x.htm'>open</a>. Pass the link through EncodeUrl and escape the text when
            // either can hold quotes or tags.
            return string.Format("<a href='{0}'>{1}</a>", link, text);
        }

        /// <summary>
        ///     Encodes the URL to be safely inserted in real or virtual HTML page. Please use this
        ///     method when filling URLs for <see cref="CreateHyperlink" /> or in other methods.
        /// </summary>
        /// <param name="link">The link string.</param>
        /// <returns>The URL encoded to be safe in HTML.</returns>
        public static string EncodeUrl(string link)
        {
            // This HTML-encodes rather than percent-encodes, so quotes and angle brackets become
            // entities and cannot end the single-quoted href.
            return HttpUtility.HtmlEncode(link);
        }

        private static string GetNextId()
        {
            // Pre-increment, so the first id is "1".
            return (++id_counter).ToString();
        }

        #endregion
    }
}
