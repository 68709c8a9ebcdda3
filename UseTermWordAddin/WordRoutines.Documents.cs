using System;
using System.Linq;
using Microsoft.Office.Interop.Word;

namespace UseTermWordAddin
{
    public static partial class WordRoutines
    {
        /// <summary>
        /// The document's style of that name, or null when it has none.
        /// </summary>
        public static Style TryGetStyle(Document doc, string name)
        {
            return doc.Styles.Cast<Style>().FirstOrDefault(s => s.NameLocal == name);
        }

        /// <summary>
        /// The bookmark at a 1-based index.
        /// </summary>
        public static Bookmark Get(this Bookmarks bookmarks, int index)
        {
            object i = index;
            return bookmarks.Item(ref i);
        }

        /// <summary>
        /// The open document saved as the given file, or null; unsaved documents have no file.
        /// </summary>
        public static Document TryGetOpenDocument(Microsoft.Office.Interop.Word.Application application, Uri fileUri)
        {
            string path = fileUri.LocalPath;
            return application.Documents.Cast<Document>()
                .FirstOrDefault(d => !string.IsNullOrEmpty(d.Path) && string.Equals(d.FullName, path, StringComparison.OrdinalIgnoreCase));
        }
    }
}
