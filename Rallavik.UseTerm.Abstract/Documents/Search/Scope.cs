using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// Where terms are sought. Scopes compare by reference; configurable ones are stored with
    /// XmlSerializer, so their data are public read-write properties.
    /// </summary>
    public abstract class Scope
    {
        public abstract ScopeType Type { get; }

        public abstract string Key { get; }

        public abstract IMultilingualString Title { get; }

        public abstract bool Predefined { get; }

        public override string ToString()
        {
            return Title.ToString();
        }
    }
}
