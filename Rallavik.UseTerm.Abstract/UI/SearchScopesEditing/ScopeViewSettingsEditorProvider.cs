using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    /// <summary>
    /// Controls a cache of type <see cref="ScopeViewSettingsEditor"/>, 
    /// initializes them is needed, and provides current container that
    /// controls should be added to.
    /// </summary>
    public class ScopeViewSettingsEditorProvider
    {
        private readonly IDictionary<ScopeType, Type> editorMaps;
        private Dictionary<ScopeType, ScopeViewSettingsEditor> editorsCache = new Dictionary<ScopeType, ScopeViewSettingsEditor>();

        public Panel ContainerToAddNewEditorsTo { get; set; }

        public ScopeViewSettingsEditorProvider(IDictionary<ScopeType, Type> editorMaps)
        {
            Preconditions.NotNull(editorMaps, "editorMaps");
            this.editorMaps = editorMaps;
        }

        /// <summary>
        /// Ensures that it is available control of type <see cref="ScopeViewSettingsEditor"/>
        /// for editing given scope view item.
        /// </summary>
        /// <param name="forScopeType">Type of the scope view item to get editor for</param>
        /// <returns>Ready to use instance</returns>
        /// <remarks>
        /// Created editor control is automatically inserted into specified container.
        /// </remarks>
        public ScopeViewSettingsEditor Get(ScopeType forScopeType)
        {
            Type editorType;
            // Every scope type passed in must have an entry in the map; a missing one throws
            // instead of returning null.
            if (!editorMaps.TryGetValue(forScopeType, out editorType))
                throw new NotSupportedException("Type of ScopeViewItem is not supported. Type: " + forScopeType);
            ScopeViewSettingsEditor editor;
            if (!editorsCache.TryGetValue(forScopeType, out editor))
            {
                // The editor type needs a public parameterless constructor and must be both a
                // Control and a ScopeViewSettingsEditor, otherwise the creation or a cast throws.
                editor = (ScopeViewSettingsEditor) Activator.CreateInstance(editorType);
                var control = (Control) editor;
                // New editors start hidden; callers make one visible through the active editor
                // setter.
                control.Visible = false;
                control.Dock = DockStyle.Fill;
                // Without a container the editor is still cached but never placed on screen, and
                // later calls return that same unplaced instance.
                if (ContainerToAddNewEditorsTo != null)
                    ContainerToAddNewEditorsTo.Controls.Add(control);
                editorsCache.Add(forScopeType, editor);
            }
            return editor;
        }
    }
}
