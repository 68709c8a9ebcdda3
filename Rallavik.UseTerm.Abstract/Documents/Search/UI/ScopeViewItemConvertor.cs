/*
 * Converts between a UI ScopeViewItem and a Scope; the UI-to-Scope direction uses the try pattern
 * and receives a UserInformer.
 */
using System.Linq;

using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.UI.SearchScopesEditing;

namespace Rallavik.UseTerm.Abstract.Documents.Search.UI
{
    public interface ScopeViewItemConvertor
    {
        bool TryConvertFromUI(ScopeViewItem from, out Scope scope, UserInformer userInformer);
        ScopeViewItem ConvertToUI(Scope scope);
    }
}
