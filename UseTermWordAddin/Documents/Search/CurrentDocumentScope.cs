/*
 * Defines the predefined search scope for the document active in Word, with a fixed key and a
 * localized title.
 */
using System;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.Documents.Search.UI;
using UseTermWordAddin.Properties;
using Word = Microsoft.Office.Interop.Word;

namespace UseTermWordAddin.Documents.Search
{
    public class CurrentDocumentScope : Scope
    {
        public override ScopeType Type
        {
            get { return _scopeType; }
        }

        public override string Key
        {
            get { return "CurrentDocument"; }
        }

        public override Rallavik.UseTerm.Common.Localization.Interfaces.IMultilingualString Title
        {
            get { return MLResources.CurrentDocument; }
        }

        public override bool Predefined
        {
            get { return true; }
        }

        /// <summary>
        /// One ScopeType is shared by every instance and is internal so
        /// CurrentDocumentSearcher.KnownScopeTypes can return the same object that Type returns.
        /// </summary>
        internal static ScopeType _scopeType = new ScopeType
               {
                   Title = MLResources.CurrentDocument,
                   SystemType = typeof(CurrentDocumentScope),
                   ScopeViewItemConvertor = new NonConfigurableScopeViewItemConvertor(typeof(CurrentDocumentScope))
               };
    }
}
