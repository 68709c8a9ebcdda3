/*
 * Opens Word documents at file-system locations read-only and hands them to a WordTermReader for
 * term extraction. A document the user already had open is reused and left open when the reader is
 * disposed; only documents this class opened itself get closed.
 */
using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Framework.DesignByContract;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin.Documents
{
    public class WordDocOpener : Opener
    {
        private readonly Word.Application application;
        private readonly TermSerializer termSerializer;

        /// <summary>
        /// One shared filter array, exposed through the explicit Opener.LocationFilters
        /// implementation.
        /// </summary>
        private static readonly LocationFilter[] LocationFilters = new LocationFilter[] { ExcludeHiddenOfficeDocFilter.Singleton };

        public string SearchPatternForMyDocuments
        {
            get
            {
                return "*.doc";
            }
        }

        public WordDocOpener(Word.Application application, TermSerializer termSerializer)
        {
            Preconditions.NotNull(application, "application");
            Preconditions.NotNull(termSerializer, "termSerializer");

            this.application = application;
            this.termSerializer = termSerializer;
        }

        public TermReader ReadTerms(Location fileLocation)
        {
            bool alreadyOpen;
            // alreadyOpen decides ownership: the reader gets a close action only when this call
            // opened the document.
            var doc = WordRoutines.OpenDocumentReadOnly(application, fileLocation.Uri, out alreadyOpen);
            return new WordTermReader(fileLocation, doc, termSerializer, GetDisposeAction(doc, !alreadyOpen));
        }

        public bool CanHandle(Location location)
        {
            // Only locations whose Type is exactly "FileSystem" are handled.
            return location.Type == "FileSystem";
        }

        IEnumerable<LocationFilter> Opener.LocationFilters { get { return LocationFilters; } }

        private Action GetDisposeAction(Word.Document doc, bool closeOnDispose)
        {
            // The cast gives the conditional a type, because a lambda and null have none in
            // common; null means the reader closes nothing.
            return closeOnDispose ? () => WordRoutines.CloseDocument(doc) : (Action)null;
        }
    }
}
