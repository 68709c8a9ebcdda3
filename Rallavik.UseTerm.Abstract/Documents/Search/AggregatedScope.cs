/*
 * Describes a user-defined search scope that groups other scopes under a name. The name doubles as
 * its key and title, and its children serialize as a list of scope configs.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using Rallavik.UseTerm.Abstract.Documents.Search.UI;
using Rallavik.UseTerm.Abstract.Properties;
using Rallavik.UseTerm.Abstract.Utils;
using Rallavik.UseTerm.Common.Localization;
using Rallavik.UseTerm.Common.Localization.Interfaces;

namespace Rallavik.UseTerm.Abstract.Documents.Search
{
    /// <summary>
    /// A user-defined scope made of other scopes. The children are stored as scope configs, so
    /// predefined scopes are stored by their type name only.
    /// </summary>
    public class AggregatedScope : Scope
    {
        public static readonly ScopeType ScopeType = new ScopeType
        {
            Title = MLResources.ScopeType_Aggregated,
            SystemType = typeof(AggregatedScope),
            Configurable = true,
            ScopeViewItemConvertor = new AggregatedScopeViewItemConvertor()
        };

        public string Name { get; set; }

        /// <summary>
        /// Each child becomes a repeated Scope element directly inside this scope's element, with
        /// no wrapping list element.
        /// </summary>
        [XmlElement("Scope")]
        public List<ScopeConfig> ScopeConfigs { get; set; } = new List<ScopeConfig>();

        [XmlIgnore]
        public Scope[] Scopes
        {
            // A fresh array is built on each read, so changing that array leaves ScopeConfigs as
            // it was; assign Scopes to replace the children.
            get { return ScopeConfigs.Select(c => c.Scope).ToArray(); }
            set { ScopeConfigs = value.Select(s => new ScopeConfig { Scope = s }).ToList(); }
        }

        public override ScopeType Type
        {
            get { return ScopeType; }
        }

        public override string Key
        {
            // Name can be null until it is set, and then so is the key.
            get { return Name; }
        }

        public override IMultilingualString Title
        {
            get { return new MultilingualConcatenatedString(Name); }
        }

        public override bool Predefined
        {
            get { return false; }
        }
    }
}
