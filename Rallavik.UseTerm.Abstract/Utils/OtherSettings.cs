/*
 * Serialized settings root. Each saved ScopeConfig is written as its own Scopes element, with no
 * wrapping list element.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Rallavik.UseTerm.Abstract.Utils {
  public class OtherSettings {
    [XmlElement]
    public List<ScopeConfig> Scopes = new List<ScopeConfig>();
  }
}
