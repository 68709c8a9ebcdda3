/*
 * Converts the two user-defined scope kinds between scopes and editor items, in both directions.
 * Converting from the editor validates first: a name must be present, and every folder path must
 * be an absolute file URI. Each failure is posted as an error message and leaves the out scope
 * null. Aggregated scopes convert their children through each child type's own convertor,
 * recursing into nested aggregates.
 */
using System;
using System.Linq;
using Rallavik.UseTerm.Abstract.ErrorHandling;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Abstract.UI.SearchScopesEditing;
using Rallavik.UseTerm.Common.Controls.HtmlLogPane;
using Rallavik.UseTerm.Common.Localization;

namespace Rallavik.UseTerm.Abstract.Documents.Search.UI
{
    /// <summary>
    /// Converts a folder-list scope; its item's settings are the folder paths.
    /// </summary>
    public class ScopeWithLocationsViewItemConvertor : ScopeViewItemConvertor
    {
        public bool TryConvertFromUI(ScopeViewItem from, out Scope scope, UserInformer userInformer)
        {
            scope = null;
            // Missing settings count as no paths, which is valid.
            var paths = from.GetSettings<string[]>() ?? new string[0];
            if (!ScopeViewItemNames.Ensure(from, userInformer))
                return false;
            Uri uri;
            var invalidPath = paths.FirstOrDefault(p => !Uri.TryCreate(p, UriKind.Absolute, out uri) || !uri.IsFile);
            if (invalidPath != null)
            {
                ScopeViewItemNames.Inform(userInformer, new MultilingualFormattedString(MLResources.Error_PathFormatIsInvalid, "path", invalidPath));
                return false;
            }
            scope = new ScopeWithLocations { Name = from.Name, Paths = paths };
            return true;
        }

        public ScopeViewItem ConvertToUI(Scope scope)
        {
            var item = new ScopeViewItem { Type = scope.Type, Name = ((ScopeWithLocations)scope).Name };
            item.SetSettings(((ScopeWithLocations)scope).Paths);
            return item;
        }
    }

    /// <summary>
    /// Converts an aggregated scope; its item's settings are the items of its child scopes.
    /// </summary>
    public class AggregatedScopeViewItemConvertor : ScopeViewItemConvertor
    {
        public bool TryConvertFromUI(ScopeViewItem from, out Scope scope, UserInformer userInformer)
        {
            scope = null;
            if (!ScopeViewItemNames.Ensure(from, userInformer))
                return false;
            // ToArray runs every child's conversion, so each invalid child posts its own messages
            // before the whole aggregate is rejected.
            var children = (from.GetSettings<ScopeViewItem[]>() ?? new ScopeViewItem[0])
                .Select(item => { Scope child; return item.Type.ScopeViewItemConvertor.TryConvertFromUI(item, out child, userInformer) ? child : null; })
                .ToArray();
            // A failed child yields null, and any null rejects the aggregate; an empty child list
            // is accepted.
            if (children.Contains(null))
                return false;
            scope = new AggregatedScope { Name = from.Name, Scopes = children };
            return true;
        }

        public ScopeViewItem ConvertToUI(Scope scope)
        {
            var item = new ScopeViewItem { Type = scope.Type, Name = ((AggregatedScope)scope).Name };
            // Children go through their own types' convertors, so the item tree mirrors the scope
            // tree.
            item.SetSettings(((AggregatedScope)scope).Scopes.Select(s => s.Type.ScopeViewItemConvertor.ConvertToUI(s)).ToArray());
            return item;
        }
    }

    internal static class ScopeViewItemNames
    {
        /// <summary>
        /// A user-defined scope needs a name; a missing one is reported.
        /// </summary>
        public static bool Ensure(ScopeViewItem item, UserInformer userInformer)
        {
            // Names made only of whitespace count as missing.
            if (!string.IsNullOrWhiteSpace(item.Name))
                return true;
            Inform(userInformer, MLResources.Error_ScopeNameCannotBeEmpty);
            return false;
        }

        public static void Inform(UserInformer userInformer, object text)
        {
            // The text is turned into a string here, so any object with a readable ToString can be
            // passed.
            userInformer.AddMessage(new LogPaneMessage { Severity = LogPaneMessageSeverities.Error, Text = text.ToString() });
        }
    }
}
