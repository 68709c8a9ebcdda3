/*
 * Lets the multilingual extender provider localize ribbon buttons as well as the controls its base
 * type handles, writing the localized text into each button's SuperTip.
 */
using System.Windows.Forms;
using Microsoft.Office.Tools.Ribbon;
using Rallavik.UseTerm.Abstract.UI;
using Rallavik.UseTerm.Abstract.Utils;


namespace UseTermWordAddin.UI
{
    internal class OfficeTipMultilingualExtenderProvider : MultilingualExtenderProvider
    {
        public OfficeTipMultilingualExtenderProvider()
        {
        }


        public OfficeTipMultilingualExtenderProvider(System.ComponentModel.IContainer container)
            : base(container)
        {
        }


        public override bool CanExtend(object extendee)
        {
            return base.CanExtend(extendee)
                   || extendee is RibbonButton;
        }


        /// <summary>
        /// For a RibbonButton the SuperTip is rebuilt from resourceKey and its current SuperTip;
        /// when MayDo returns false, the base provider adjusts the component instead.
        /// </summary>
        protected override void AdjustControl(System.ComponentModel.IComponent cmp, string resourceKey)
        {
            if (!Rallavik.UseTerm.Abstract.UI.UIRoutines.MayDo(cmp as RibbonButton, c => c.SuperTip = DeriveLocalizedText(resourceKey, c.SuperTip)))
            {
                base.AdjustControl(cmp, resourceKey);
            }
        }
    }
}
