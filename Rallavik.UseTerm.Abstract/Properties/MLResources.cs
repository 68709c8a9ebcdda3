/*
 * Static multilingual strings for the text the user sees, each built from the generated
 * Resources.ResourceManager and the name of a resource entry. The fields are created once, when
 * the class is first used, and every caller shares them.
 */
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Abstract.Properties {
  static class MLResources {
    /// <summary>
    /// This is a plain string, not a multilingual one. It holds the name of a resource known to
    /// exist and repeats the key that DuplicateTermIsFound uses, so the two must change together.
    /// </summary>
    public static string AnyExistingResourceKey = "DuplicateTermIsFound";
    public static IMultilingualString DuplicateTermIsFound =
      new MultilingualStringResourced(Resources.ResourceManager, "DuplicateTermIsFound");
    public static IMultilingualString ScopeType_OnDisk =
      new MultilingualStringResourced(Resources.ResourceManager, "ScopeType_OnDisk");
    public static IMultilingualString ScopeType_Aggregated =
      new MultilingualStringResourced(Resources.ResourceManager, "ScopeType_Aggregated");
    public static IMultilingualString CurrentFolderScope =
      new MultilingualStringResourced(Resources.ResourceManager, "CurrentFolderScope");
    public static IMultilingualString PredefinedScopeType =
      new MultilingualStringResourced(Resources.ResourceManager, "PredefinedScopeType");

    /// <summary>
    /// Error messages. Each key string is passed through unchanged, so it must match an entry name
    /// in the resources read through Resources.ResourceManager.
    /// </summary>
    public static IMultilingualString Error_CannotAccessFolder =
      new MultilingualStringResourced(Resources.ResourceManager, "Error_CannotAccessFolder");
    public static IMultilingualString Error_ScopeNameCannotBeEmpty =
      new MultilingualStringResourced(Resources.ResourceManager, "Error_ScopeNameCannotBeEmpty");
    public static IMultilingualString Error_ScopeNameMustBeUnique =
      new MultilingualStringResourced(Resources.ResourceManager, "Error_ScopeNameMustBeUnique");
    public static IMultilingualString Error_PathFormatIsInvalid =
      new MultilingualStringResourced(Resources.ResourceManager, "Error_PathFormatIsInvalid");
    public static IMultilingualString Error_CannotReadTerms =
      new MultilingualStringResourced(Resources.ResourceManager, "Error_CannotReadTerms");
    public static IMultilingualString Error_CannotReadDocumentsInFolder =
      new MultilingualStringResourced(Resources.ResourceManager, "Error_CannotReadDocumentsInFolder");
  }
}
