using System;
using Rallavik.UseTerm.Abstract.Documents.Search.UI;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// Kind of a scope; each scope class keeps one static instance.
    /// </summary>
    public class ScopeType
    {
        public IMultilingualString Title { get; set; }

        public Type SystemType { get; set; }

        public ScopeViewItemConvertor ScopeViewItemConvertor { get; set; }

        /// <summary>
        /// Whether the user defines scopes of this type and their settings are stored.
        /// </summary>
        public bool Configurable { get; set; }

        public override string ToString()
        {
            return Title.ToString();
        }
    }
}
