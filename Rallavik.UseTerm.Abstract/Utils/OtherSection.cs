/*
 * Opens a configuration section that holds OtherSettings, creating and saving it when it is absent
 * so that later reads find it.
 */
using System.Configuration;

namespace Rallavik.UseTerm.Abstract.Utils {
  public class OtherSection : XmlSection<OtherSettings> {
    public static OtherSection GetOrCreateSection(string sectionName, Configuration configuration) {
      var section = (OtherSection) configuration.GetSection(sectionName);
      var saveConfig = false;
      // A missing section is replaced by a new one. Remove clears any entry under the name so that
      // Add can register the new section, and ForceSave makes it get written.
      if (null == section) {
        section = new OtherSection();
        configuration.Sections.Remove(sectionName);
        configuration.Sections.Add(sectionName, section);
        section.Init();
        section.SectionInformation.ForceSave = true;
        saveConfig = true;
      }
      // A section with no content gets empty settings. The file is saved once at the end, and only
      // if something was created.
      if (section.ConfigurationItem == null) {
        section.ConfigurationItem = new OtherSettings();
        saveConfig = true;
      }
      if (saveConfig)
        configuration.Save();
      return section;
    }
  }
}
