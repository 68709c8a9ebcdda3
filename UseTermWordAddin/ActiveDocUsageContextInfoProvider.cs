/*
 * Tells the usage-context logic which Word document is in use. The check asks Word for its active
 * document and turns any failure into false, and Current wraps that document's full name in a new
 * UsageContext on each read.
 */
using System;
using Rallavik.UseTerm.Abstract.UsageContexts;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin
{
    /// <summary>
    /// The usage context is the active document, identified by its full name.
    /// </summary>
    public class ActiveDocUsageContextInfoProvider : UsageContextProvider
    {
        private readonly Word.Application application;

        public ActiveDocUsageContextInfoProvider(Word.Application application)
        {
            this.application = application;
        }

        public bool CanContextBeIdentified
        {
            get
            {
                try
                {
                    return application.ActiveDocument != null;
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        public UsageContext Current
        {
            // Unlike the check above, this read throws when Word has no document open.
            get { return new UsageContext(application.ActiveDocument.FullName); }
        }
    }
}
