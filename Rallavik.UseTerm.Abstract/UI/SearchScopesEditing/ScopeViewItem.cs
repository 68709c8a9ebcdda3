using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.UI.ValueBindings;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    /// <summary>
    /// A scope as edited in the scope list: its type, its name and the settings of its type's
    /// editor. A scope of a predefined type is named by its type's title.
    /// </summary>
    public class ScopeViewItem
    {
        private readonly EditedOrPredefinedName name;
        private readonly Dictionary<Type, object> settings = new Dictionary<Type, object>();

        public ScopeViewItem()
        {
            TypeHV = new ValueHV<ScopeType>();
            name = new EditedOrPredefinedName(new ValueHV<bool>());
            TypeHV.Changed += () =>
            {
                name.Predefined = Type == null ? null : Type.Title.ToString();
                name.IsPredefinedModeHV.Value = Type != null && !Type.Configurable;
            };
        }

        public HasValue<ScopeType> TypeHV { get; private set; }

        public ScopeType Type
        {
            get { return TypeHV.Value; }
            set { TypeHV.Value = value; }
        }

        public HasValue<bool> IsPredefinedModeHV
        {
            get { return name.IsPredefinedModeHV; }
        }

        public HasValue<string> NameHV
        {
            get { return name.NameHV; }
        }

        public string Name
        {
            get { return NameHV.Value; }
            set { NameHV.Value = value; }
        }

        /// <summary>
        /// The stored settings of this kind, or default(T) when there are none. Each kind is kept
        /// apart, so a scope retyped and back has the settings of its first type again.
        /// </summary>
        public T GetSettings<T>()
        {
            object value;
            return settings.TryGetValue(typeof(T), out value) ? (T)value : default(T);
        }

        public void SetSettings<T>(T value)
        {
            settings[typeof(T)] = value;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
