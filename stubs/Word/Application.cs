// Stand-in for Word's object model (Microsoft.Office.Interop.Word): the application, its open
// documents and its active window. It does what Word does for the members the add-in calls.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Microsoft.Office.Interop.Word
{
    public class Application
    {
        private Document active;

        public Application()
        {
            Documents = new Documents(this);
            Dialogs = new Dialogs(this);
        }

        public event ApplicationEvents4_WindowSelectionChangeEventHandler WindowSelectionChange;

        public event ApplicationEvents4_DocumentChangeEventHandler DocumentChange;

        /// <summary>
        /// Raised when the last document window has closed and Word quits.
        /// </summary>
        public event ApplicationEvents4_QuitEventHandler Quit;

        public Documents Documents { get; private set; }

        public Dialogs Dialogs { get; private set; }

        /// <summary>
        /// The ribbons that document windows show; the add-in runtime puts the add-in's here.
        /// </summary>
        internal readonly List<Microsoft.Office.Tools.Ribbon.RibbonBase> Ribbons = new List<Microsoft.Office.Tools.Ribbon.RibbonBase>();

        /// <summary>
        /// The document of the active window; Word throws when no document is open.
        /// </summary>
        public Document ActiveDocument
        {
            get
            {
                if (active == null)
                    throw new InvalidOperationException("This command is not available because no document is open.");
                return active;
            }
        }

        public Window ActiveWindow
        {
            get { return ActiveDocument.ActiveWindow; }
        }

        public Selection Selection
        {
            get { return ActiveWindow.Selection; }
        }

        internal void Activate(Document document)
        {
            if (active == document)
                return;
            active = document;
            DocumentChange?.Invoke();
        }

        internal void OnClosed(Document document, bool hadWindow)
        {
            Documents.Remove(document);
            if (active == document)
            {
                active = null;
                var next = Documents.Cast<Document>().LastOrDefault(d => d.ActiveWindow != null);
                if (next != null)
                    next.ActiveWindow.Activate();
                else
                    DocumentChange?.Invoke();
            }
            if (hadWindow && !Documents.Cast<Document>().Any(d => d.ActiveWindow != null))
                Quit?.Invoke();
        }

        internal void OnSelectionChange(Selection selection)
        {
            WindowSelectionChange?.Invoke(selection);
        }
    }

    public class Documents : IEnumerable
    {
        private readonly Application application;
        private readonly List<Document> documents = new List<Document>();
        private int unnamed;

        internal Documents(Application application)
        {
            this.application = application;
        }

        public int Count
        {
            get { return documents.Count; }
        }

        public Document this[int index]
        {
            get { return documents[index - 1]; }
        }

        /// <summary>
        /// A new, unsaved document in a window.
        /// </summary>
        public Document Add()
        {
            var document = new Document(application, null, "Document" + ++unnamed, "\r");
            documents.Add(document);
            document.ShowWindow();
            return document;
        }

        /// <summary>
        /// Opens a file, or returns the document already open from it. Only FileName, ReadOnly
        /// and Visible are taken into account.
        /// </summary>
        public Document Open(ref object FileName, ref object ConfirmConversions, ref object ReadOnly, ref object AddToRecentFiles,
            ref object PasswordDocument, ref object PasswordTemplate, ref object Revert, ref object WritePasswordDocument,
            ref object WritePasswordTemplate, ref object Format, ref object Encoding, ref object Visible,
            ref object OpenAndRepair, ref object DocumentDirection, ref object NoEncodingDialog, ref object XMLTransform)
        {
            string path = System.IO.Path.GetFullPath((string)FileName);
            var document = documents.FirstOrDefault(d => string.Equals(d.FullName, path, StringComparison.OrdinalIgnoreCase));
            if (document == null)
            {
                document = DocumentFile.Load(application, path);
                document.ReadOnly = ReadOnly is bool && (bool)ReadOnly;
                documents.Add(document);
            }
            if (!(Visible is bool) || (bool)Visible)
                document.ShowWindow();
            return document;
        }

        /// <summary>
        /// Opens a file in a window, or shows the window of the document already open from it.
        /// </summary>
        internal Document OpenInWindow(object fileName)
        {
            object visible = true, missing = Type.Missing;
            return Open(ref fileName, ref missing, ref missing, ref missing, ref missing, ref missing,
                ref missing, ref missing, ref missing, ref missing, ref missing, ref visible, ref missing, ref missing, ref missing, ref missing);
        }

        internal void Remove(Document document)
        {
            documents.Remove(document);
        }

        public IEnumerator GetEnumerator()
        {
            return documents.ToList().GetEnumerator();
        }
    }

    public class Dialogs
    {
        private readonly Application application;

        internal Dialogs(Application application)
        {
            this.application = application;
        }

        public Dialog this[WdWordDialog dialog]
        {
            get { return new Dialog(application); }
        }
    }

    /// <summary>
    /// The Save As dialog: Show saves the active document under Name.
    /// </summary>
    public class Dialog
    {
        private readonly Application application;

        internal Dialog(Application application)
        {
            this.application = application;
        }

        public string Name { get; set; }

        public int Show(ref object TimeOut)
        {
            application.ActiveDocument.SaveAs(Name);
            return -1;
        }
    }
}
