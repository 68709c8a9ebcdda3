using Microsoft.Office.Tools.Ribbon;


namespace UseTermWordAddin.UI
{
    public partial class Ribbon1 : RibbonBase
    {
        internal RibbonGroup group1;
        internal RibbonButton insertSubTerm;
        internal RibbonGroup group2;
        internal RibbonButton useTerm;
        internal RibbonButton insertTerm;
        internal RibbonButton selectPrevTerm;
        internal RibbonButton selectNextTerm;


        internal RibbonGroup group3;
        internal RibbonButton deleteTerms;
        private OfficeMultilingualExtenderProvider multilingualExtenderProvider1;
        private OfficeTipMultilingualExtenderProvider tipMultilingualExtenderProvider1;
        internal RibbonButton resyncTermDescr;
        private System.ComponentModel.IContainer components = null;

        public Ribbon1()
            : base(Globals.Factory.GetRibbonFactory())
        {
            InitializeComponent();

            this.multilingualExtenderProvider1.ResourceManager = Properties.Resources.ResourceManager;
            this.tipMultilingualExtenderProvider1.ResourceManager = Properties.Resources.ResourceManager;
        }


        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
