/*
 * Value type that names a usage context by an id string. ==, !=, Equals and GetHashCode all
 * compare or hash that id by its ordinal string value.
 */
using System;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UsageContexts {
  public struct UsageContext {
    public static bool operator ==(UsageContext ctx1, UsageContext ctx2) {
      return ctx1.ContextId == ctx2.ContextId;
    }

    public static bool operator !=(UsageContext ctx1, UsageContext ctx2) {
      return ctx1.ContextId != ctx2.ContextId;
    }

    /// <summary>
    /// The id goes through the precondition check. A default(UsageContext) never runs this
    /// constructor and holds a null id, which GetHashCode maps to 0.
    /// </summary>
    public UsageContext(string contextId) {
      Preconditions.NotEmpty(contextId, "contextId");
      this.contextId = contextId;
    }

    public string ContextId {
      get { return contextId; }
    }
    private readonly string contextId;

    public bool Equals(UsageContext other) {
      return string.Equals(contextId, other.contextId);
    }

    public override bool Equals(object obj) {
      if (ReferenceEquals(null, obj)) return false;
      return obj is UsageContext && Equals((UsageContext) obj);
    }

    public override int GetHashCode() {
      return contextId != null ? contextId.GetHashCode() : 0;
    }
  }
}
