/*
 * Loads every entry of a .resx file into an in-memory Hashtable at construction and serves it
 * through IResourceReader, with either the file's own values or, for the diagnostic language, the
 * string ResourceHasher.GetKeyedResourceIdInBrackets builds from the file name and each key.
 */
using System;
using System.Collections;
using System.Resources;

namespace Rallavik.UseTerm.Common.Localization
{
    public class DiagnosticResourceReader : IResourceReader
    {
        public string FileName
        {
            get;
            private set;
        }

        /// <summary>
        /// Maps each key string to its value; filled once by the constructor, then read by both
        /// enumerators and by GetObject.
        /// </summary>
        private Hashtable resources;

        public DiagnosticResourceReader(string fileName, bool forDiagnosticLang)
        {
            this.FileName = fileName;
            using ResXResourceReader reader = new ResXResourceReader(fileName);
            this.resources = new Hashtable();
            var enumerator = reader.GetEnumerator();
            enumerator.Reset();
            while (enumerator.MoveNext())
            {
                var keyString = ((DictionaryEntry)enumerator.Current).Key.ToString();
                var defaultValue = ((DictionaryEntry)enumerator.Current).Value;
                var value = forDiagnosticLang ? (object)ResourceHasher.GetKeyedResourceIdInBrackets(fileName, keyString) : defaultValue;
                this.resources.Add(keyString, value);
            }
            reader.Close();
        }

        #region System.Resources.IResourceReader

        IDictionaryEnumerator IResourceReader.GetEnumerator()
        {
            return this.resources.GetEnumerator();
        }

        /// <summary>
        /// Nothing to release: the ResX reader is already disposed when the constructor returns, so
        /// the table stays readable after Close or Dispose.
        /// </summary>
        void IResourceReader.Close()
        {
        }

        #endregion

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.resources.GetEnumerator();
        }

        #endregion

        #region IDisposable

        void IDisposable.Dispose()
        {
        }

        #endregion

        /// <summary>
        /// The Hashtable indexer returns null for a key the file did not contain.
        /// </summary>
        internal object GetObject(string resourceKey)
        {
            return this.resources[resourceKey];
        }
    }
}
