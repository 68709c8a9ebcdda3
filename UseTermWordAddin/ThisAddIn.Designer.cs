using Microsoft.Office.Tools.Ribbon;

namespace UseTermWordAddin
{
    /// <summary>
    /// The add-in as its host creates it: for the host's application, with the factory of the
    /// add-in runtime.
    /// </summary>
    public sealed partial class ThisAddIn : Microsoft.Office.Tools.AddInBase
    {
        internal Microsoft.Office.Interop.Word.Application Application;

        public ThisAddIn(Microsoft.Office.Tools.Word.ApplicationFactory factory, Microsoft.Office.Interop.Word.Application application)
        {
            Globals.Factory = factory;
            Globals.ThisAddIn = this;
            Application = application;
            Startup += ThisAddIn_Startup;
            Shutdown += ThisAddIn_Shutdown;
        }

        protected override RibbonBase[] CreateRibbonObjects()
        {
            return new RibbonBase[] { new UI.Ribbon1() };
        }
    }

    internal sealed partial class Globals
    {
        private static ThisRibbonCollection _ThisRibbonCollection;
    }

    internal sealed partial class ThisRibbonCollection : RibbonCollectionBase
    {
        internal ThisRibbonCollection(RibbonFactory factory) : base(factory)
        {
        }

        internal UI.Ribbon1 Ribbon1
        {
            get { return GetRibbon<UI.Ribbon1>(); }
        }
    }
}
