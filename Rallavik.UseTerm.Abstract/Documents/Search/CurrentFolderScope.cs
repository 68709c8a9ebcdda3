/*
 * Defines the single predefined scope for the current document's folder, with a fixed key and a
 * non-configurable editor convertor.
 */
using Rallavik.UseTerm.Abstract.Documents.Search.UI;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// The documents in the folder of the current document.
    /// </summary>
    public class CurrentFolderScope : Scope
    {
        /// <summary>
        /// Configurable is not set here, unlike in the user-defined scope types, and the convertor
        /// is tied to this class.
        /// </summary>
        public static readonly ScopeType ScopeType = new ScopeType
        {
            Title = MLResources.CurrentFolderScope,
            SystemType = typeof(CurrentFolderScope),
            ScopeViewItemConvertor = new NonConfigurableScopeViewItemConvertor(typeof(CurrentFolderScope))
        };

        public override ScopeType Type
        {
            get { return ScopeType; }
        }

        public override string Key
        {
            // The key is constant, so every instance counts as the same scope wherever keys are
            // compared.
            get { return "CurrentFolder"; }
        }

        public override IMultilingualString Title
        {
            get { return MLResources.CurrentFolderScope; }
        }

        public override bool Predefined
        {
            get { return true; }
        }
    }
}
