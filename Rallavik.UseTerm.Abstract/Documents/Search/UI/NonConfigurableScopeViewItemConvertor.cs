using System;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.UI.SearchScopesEditing;

namespace Rallavik.UseTerm.Abstract.Documents.Search.UI
{
    /// <summary>
    /// Converts a predefined scope: its item shows the scope's title, and it converts back to the
    /// single scope instance of the container.
    /// </summary>
    public class NonConfigurableScopeViewItemConvertor : ScopeViewItemConvertor
    {
        private readonly Type scopeSystemType;

        public NonConfigurableScopeViewItemConvertor(Type scopeSystemType)
        {
            this.scopeSystemType = scopeSystemType;
        }

        public bool TryConvertFromUI(ScopeViewItem from, out Scope scope, UserInformer userInformer)
        {
            scope = (Scope)ServiceLocator.Current.GetInstance(scopeSystemType);
            return true;
        }

        public ScopeViewItem ConvertToUI(Scope scope)
        {
            return new ScopeViewItem { Type = scope.Type };
        }
    }
}
