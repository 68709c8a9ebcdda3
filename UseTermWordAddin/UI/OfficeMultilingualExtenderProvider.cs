/*
 * Extends the multilingual extender so that Office ribbon buttons, tabs and groups get localized
 * labels along with the controls the base class already supports.
 */
using System.ComponentModel;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using O = Microsoft.Office.Tools;
using Word = Microsoft.Office.Interop.Word;
using Res = UseTermWordAddin.Properties.MLResources;

namespace UseTermWordAddin.UI
{
    public class OfficeMultilingualExtenderProvider : MultilingualExtenderProvider
    {
        public OfficeMultilingualExtenderProvider(): base(){}
        public OfficeMultilingualExtenderProvider(IContainer container) : base(container){}

        public override bool CanExtend(object extendee)
        {
            // Ribbon components are accepted in addition to whatever the base class accepts.
            return
                   base.CanExtend(extendee) ||
                   extendee is Microsoft.Office.Tools.Ribbon.RibbonButton ||
                   extendee is Microsoft.Office.Tools.Ribbon.RibbonTab ||
                extendee is Microsoft.Office.Tools.Ribbon.RibbonGroup;
        }

        /// <summary>
        /// Tries button, tab and group in that order; each as-cast yields null for the other types,
        /// and only when none of the three MayDo calls reports success does the base class adjust
        /// the component. The new label comes from DeriveLocalizedText given the resource key and
        /// the current label.
        /// </summary>
        protected override void AdjustControl(IComponent cmp, string resourceKey)
        {
            var b = cmp as Microsoft.Office.Tools.Ribbon.RibbonButton;
            if (!b.MayDo(c => c.Label = DeriveLocalizedText(resourceKey, c.Label)))
            {
                var t = cmp as Microsoft.Office.Tools.Ribbon.RibbonTab;
                if (! t.MayDo(c => c.Label = DeriveLocalizedText(resourceKey, c.Label)))
                {
                    var g = cmp as Microsoft.Office.Tools.Ribbon.RibbonGroup;
                    if (!g.MayDo(c => c.Label = DeriveLocalizedText(resourceKey, c.Label)))
                        base.AdjustControl(cmp, resourceKey);
                }
            }
        }
    }
}
