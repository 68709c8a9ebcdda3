/*
 * Gives the folder of the active Word document as a Location, either throwing or returning false
 * when no document is active or it has never been saved.
 */
using System;
using Rallavik.UseTerm.Abstract.Documents;
using Rallavik.UseTerm.Abstract.Documents.Storages;
using Rallavik.UseTerm.Framework.DesignByContract;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin.Documents.Storages
{
    public class ActiveWordDocCurrentFolderProvider : CurrentFolderProvider
    {
        private readonly Word.Application application;

        public ActiveWordDocCurrentFolderProvider(Word.Application application)
        {
            Preconditions.NotNull(application, "application");
            this.application = application;
        }

        /// <summary>
        /// Strict form: Word's failure is wrapped in an InvalidOperationException, an unsaved
        /// document also throws, and Path is the containing folder rather than the file, so the
        /// Location names the folder.
        /// </summary>
        public Location CurrentLocation
        {
            get
            {
                string path;
                try
                {
                    path = application.ActiveDocument.Path;
                }
                catch (Exception ex)
                {
                    throw new InvalidOperationException("Current folder cannot be identified because active document cannot be retrieved from MS Word Application", ex);
                }
                if (string.IsNullOrEmpty(path)) throw new InvalidOperationException("Current folder cannot be identified because active document is not saved yet");
                var uri = new Uri(path);
                return uri.ToLocation();
            }
        }


        /// <summary>
        /// Tolerant form: returns false with location null when Word has no active document, the
        /// document is unsaved, or the folder path does not cast to a Location.
        /// </summary>
        public bool TryGetCurrentLocation(out Location location)
        {
            location = null;
            string path;
            try
            {
                path = application.ActiveDocument.Path;
            }
            catch (Exception)
            {
                // No active document: no current folder.
                return false;
            }
            if (!string.IsNullOrEmpty(path))
            {
                var uri = new Uri(path);
                // The cast's return value is not checked; success is read from whether location
                // was set.
                uri.TryCastToLocation(out location);
            }
            return location != null;
        }    
    }
}
