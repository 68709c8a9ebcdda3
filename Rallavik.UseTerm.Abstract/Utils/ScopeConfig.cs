/*
 * Stores a Scope in XML settings as its type name plus, for configurable scope types, the scope's
 * own serialized XML. Reading Scope asks the SearcherManager from the service locator for the
 * scope type by name. It then either takes an instance from the locator or deserializes Data into
 * that type, and writing does the reverse.
 */
using System;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using CommonServiceLocator;
using Rallavik.UseTerm.Abstract.Documents.Search;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.Utils {
  public class ScopeConfig {
    [XmlElement]
    public string TypeName { get; set; }

    [XmlAnyElement]
    public XmlElement Data { get; set; }

    [XmlIgnore]
    public Scope Scope {
      get {
        var scopeType = ServiceLocator.Current.GetInstance<SearcherManager>().GetScopeType(TypeName);
        // Scopes that are not configurable come from the locator, so Data may be null for them.
        if (!scopeType.Configurable)
          return (Scope)ServiceLocator.Current.GetInstance(scopeType.SystemType);
        Preconditions.NotNull(Data, "Data");
        var ser = new XmlSerializer(scopeType.SystemType);
        using (var reader = new XmlNodeReader(Data))
          return (Scope)ser.Deserialize(reader);
      }
      set {
        Preconditions.NotNull(value, "value");
        // The short class name is stored, and on read it is passed to GetScopeType to find the
        // type again.
        TypeName = value.GetType().Name;
        // A scope that is not configurable leaves Data as it was.
        if (!value.Type.Configurable)
          return;
        var ser = new XmlSerializer(value.GetType());
        var sb = new StringBuilder();
        using (var writer = XmlWriter.Create(sb)) {
          ser.Serialize(writer, value);
        }
        // Parsed back into an XmlDocument so that Data holds an element that XmlAnyElement can
        // write into the settings.
        var doc = new XmlDocument();
        doc.LoadXml(sb.ToString());
        Data = doc.DocumentElement;
      }
    }
  }
}
