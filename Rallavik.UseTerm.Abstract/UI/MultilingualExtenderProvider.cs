/*
 * Implements a WinForms extender provider that adds a ResourceKey property to controls, list view
 * column headers, tool strip items and grid columns, and replaces their text with strings looked
 * up through a ResourceManager. Keys are kept per component in resourceKeys. Setting a key applies
 * the text at once when a manager is present and the component is not in design mode, while
 * assigning the manager afterwards applies every stored key. When the lookup yields an empty
 * string, the existing text is shown wrapped in square brackets instead.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using Rallavik.UseTerm.Common.Localization;
namespace Rallavik.UseTerm.Abstract.UI
{
	/// <summary>
	/// Localizes label actions including actions for toolstrip elements.
	/// Usage: 
	///    multilingualExtenderProvider1.ResourceManager = MLResources.ResourceManager;
	/// and for each control assign appropriate ResourceKey.
	/// </summary>
	[ProvideProperty("ResourceKey", typeof(System.Windows.Forms.Control))]
	public class MultilingualExtenderProvider : System.ComponentModel.Component, System.ComponentModel.IExtenderProvider
	{
		
		public MultilingualExtenderProvider()
		{
			InitializeComponent();
		}

		public MultilingualExtenderProvider(IContainer container)
		{
			//
			// Required for Windows.Forms Class Composition Designer support
			//
			container.Add(this);

			InitializeComponent();

		}

	    private ResourceManager resourceManager;
        public ResourceManager ResourceManager
        {
            get
            {
                return resourceManager;
            }
            set
            {
                // Unlike SetResourceKey, this setter does not check DesignMode. Assigning null
                // keeps the stored keys but leaves the current texts unchanged.
                resourceManager = value;
                if (value != null)
                {
                    foreach (var kvp in resourceKeys)
                    {
                        AdjustControl(kvp.Key, kvp.Value);
                    }
                }
            }
        }

		/// <summary>
		/// The four accepted types must stay in step with the casts in AdjustControl; a type
		/// accepted here but missing there would get a key whose text is never changed.
		/// </summary>
		public virtual bool CanExtend(object extendee)
		{	
			return extendee is System.Windows.Forms.Control
				|| extendee is ColumnHeader
				|| extendee is ToolStripItem
			    || extendee is DataGridViewColumn
			       ;
		}
        /// <summary>
        /// Entries are keyed by component reference and are removed only when an empty key is set
        /// for that component.
        /// </summary>
        private Dictionary<IComponent, string> resourceKeys = new Dictionary<IComponent, string>(); 
		[System.ComponentModel.DefaultValue("")]
		public string GetResourceKey(System.ComponentModel.IComponent cmp)
		{
		    string result;
		    resourceKeys.TryGetValue(cmp, out result);
            // TryGetValue leaves result null for an unknown component, so the empty string
            // returned here matches the DefaultValue attribute.
            return result ?? string.Empty;
		}

		public void SetResourceKey(System.ComponentModel.IComponent cmp, string value)
		{
			if(string.IsNullOrEmpty(value))
			{
                // Removing a key does not restore text that was already localized.
                resourceKeys.Remove(cmp);
			}
			else
			{
				resourceKeys[cmp] = value;
				// In design mode the key is only stored, so the designer keeps showing the
				// control's own text.
				if (!DesignMode && ResourceManager != null)
				{
					AdjustControl(cmp, value);
				}
			}
		}

		protected virtual void AdjustControl(IComponent cmp, string resourceKey)
		{
			// The casts are chained with ||, so a later case runs only when every earlier MayDo
			// call returned false. DataGridViewColumn is the one case that writes HeaderText
			// instead of Text. The combined result is not used afterwards.
			var adjusted =
					UIRoutines.MayDo(cmp as Control, c => c.Text = DeriveLocalizedText(resourceKey, c.Text))
					|| UIRoutines.MayDo(cmp as ColumnHeader, c => c.Text = DeriveLocalizedText(resourceKey, c.Text))
					|| UIRoutines.MayDo(cmp as ToolStripItem, c => c.Text = DeriveLocalizedText(resourceKey, c.Text))
					|| UIRoutines.MayDo(cmp as DataGridViewColumn, c => c.HeaderText = DeriveLocalizedText(resourceKey, c.HeaderText));
		}

		protected string DeriveLocalizedText(string resourceKey, string existingControlText)
		{
			var str = MultilingualStringResourced.GetStringResource(ResourceManager, resourceKey);
			// For example, a missing key on a button labelled "Save" produces "[Save]".
			return !string.IsNullOrEmpty(str) ? str : "[" + existingControlText + "]";
		}

		protected override void Dispose(bool disposing)
		{
			// Only the inner components container is disposed here; the stored keys and the
			// manager are left as they are.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		/// <summary>
		/// Required by the Component Designer
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// This method is required for Windows.Forms Class Composition Designer support.
		/// Do not change the 
		/// contents of this method with the code editor. 
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
