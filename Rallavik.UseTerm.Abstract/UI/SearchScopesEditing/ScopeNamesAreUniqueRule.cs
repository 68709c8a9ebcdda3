/*
 * Checks a set of scopes for duplicate keys. Each scope whose Key equals that of a different scope
 * gets its own error message built from its Title, so two duplicates yield two messages. The
 * method returns false if any duplicate was found.
 */
using System.Collections.Generic;
using System.Linq;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Abstract.Properties;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    public static class ScopeNamesAreUniqueRule
    {
        /// <summary>
        /// Ensures given scopes have unique names. Otherwise it adds prompt into of provided <see cref="UserInformer"/> 
        /// and fails Ensuring.
        /// </summary>
        public static bool Ensure(IEnumerable<Scope> scopes, UserInformer userInformer)
        {
            var hasDisputableScopeNames = false;
            // For example, keys A, A, B report both A scopes and return false. Each scope is
            // compared with all the others, so the scopes sequence is enumerated again for every
            // element.
            foreach (var s in scopes.Where(s => scopes.Any(s1 => s1.Key == s.Key && s1 != s)))
            {
                userInformer.AddMessage(new LogPaneMessage
                    {
                        Severity = LogPaneMessageSeverities.Error,
                        Text = new MultilingualFormattedString(MLResources.Error_ScopeNameMustBeUnique, "name", s.Title).ToString()
                    });
                hasDisputableScopeNames = true;
            }
            // An empty sequence reports nothing and passes.
            return !hasDisputableScopeNames;
        }
    }
}
