using System.Configuration;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Rallavik.UseTerm.Abstract.Utils {
  /// <summary>
  /// Stores one XML-serialized instance of T as the body of a configuration section.
  /// </summary>
  public class XmlSection<T> : ConfigurationSection where T: class {
    public T ConfigurationItem;
    
    public static T GetSection(string sectionName) {
      var section = (XmlSection<T>) ConfigurationManager.GetSection(sectionName);
      // Null when the section is absent. The cast throws if the section is declared with another
      // type.
      return (null == section) ? null : section.ConfigurationItem;
    }
    
    public static T GetSection(string sectionName, Configuration configuration) {
      var section = (XmlSection<T>)configuration.GetSection(sectionName);
      return (null == section) ? null : section.ConfigurationItem;
    }
    
    /// <summary>
    /// The root element takes the section's name from the element read or the name given, since
    /// Mono's configuration sets SectionInformation.Name only after it has read or written the
    /// section.
    /// </summary>
    protected override void DeserializeSection(XmlReader reader) {
      reader.MoveToContent();
      ConfigurationItem = (T)new XmlSerializer(typeof(T), new XmlRootAttribute(reader.Name)).Deserialize(reader);
    }

    protected override string SerializeSection(ConfigurationElement parentElement, string name, ConfigurationSaveMode saveMode) {
      if (ConfigurationItem != null) {
        var writer = new XmlSectionWriter(new StringWriter());
        new XmlSerializer(typeof(T), new XmlRootAttribute(name)).Serialize(writer, ConfigurationItem);
        return writer.ToString();
      } else {
        // A null item produces an empty section body.
        return "";
      }
    }
    /// <summary>
    /// Reported as always modified, so Save always writes the section.
    /// </summary>
    protected override bool IsModified() { return true; }
  }
}
