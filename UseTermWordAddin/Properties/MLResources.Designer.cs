using Rallavik.UseTerm.Abstract.Utils;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Common.Localization.Interfaces;
using Rallavik.UseTerm.Framework.DesignByContract;


namespace UseTermWordAddin.Properties
{
    static class MLResources
    {
        public static IMultilingualString Error = new MultilingualStringResourced(Resources.ResourceManager, "Error");

        public static IMultilingualString Error_MustSaveDocForSelectingTerm = new MultilingualStringResourced(Resources.ResourceManager, "Error_MustSaveDocForSelectingTerm");

        public static IMultilingualString CurrentDocument = new MultilingualStringResourced(Resources.ResourceManager, "CurrentDocument");

        public static IMultilingualString OpenDocuments = new MultilingualStringResourced(Resources.ResourceManager, "OpenDocuments");
    }
}
