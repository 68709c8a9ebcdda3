/*
 * Editor contract that loads settings from one ScopeViewItem and saves them into another.
 */
namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    public interface ScopeViewSettingsEditor
    {
        void LoadSettings(ScopeViewItem from);
        void SaveSettings(ScopeViewItem to);
    }
}
