namespace Rallavik.UseTerm.Common.Localization
{
  using System;
  using System.Collections.Generic;
  using System.Text;

  using Rallavik.UseTerm.Common.Utils.Data;
  using Rallavik.UseTerm.Framework.DesignByContract;

  public class LanguagePreferenceHierarchy: ICloneable
  {
    public readonly string DefaultLanguageCode;
    public readonly LanguagePreferenceHierarchyNode DefaultLanguageNode;

    public static LanguagePreferenceHierarchy Current
    {
      get
      {
        // Resolved through the provider on each read, so the value can differ between calls.
        return LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.CurrentLanguagePreferenceHierarchy;
      }
    }

    private readonly LanguagePreferenceHierarchyNodes nodes = new LanguagePreferenceHierarchyNodes();

    public LanguagePreferenceHierarchy(string defaultLanguageCode)
    {
      // The default language becomes the only root node, with no parent, so every fallback chain
      // built through AddLanguage ends at it.
      if (string.IsNullOrEmpty(defaultLanguageCode))
        throw new ArgumentNullException("defaultLanguageCode");

      this.DefaultLanguageCode = defaultLanguageCode;
      this.DefaultLanguageNode = new LanguagePreferenceHierarchyNode(this, defaultLanguageCode);
      this.nodes.Add(this.DefaultLanguageNode);
    }

    /// <summary>
    /// Given a language code in the hierarchy, return the node that represents it. If the language is not
    /// in the hierarchy, return the default language.
    /// </summary>
    /// <param name="lanCode">Language code in the language preferecnce hierarchy.</param>
    /// <returns>Language with the specified code or the default langauge, if not found.</returns>
    public LanguagePreferenceHierarchyNode GetLanguageNode(string lanCode)
    {
      LanguagePreferenceHierarchyNode node;

      // An unknown code never yields null here; callers cannot tell a fallback from a real match,
      // so use HasLanguage when that matters.
      if (!this.nodes.TryGet(lanCode, out node))
      {
        return this.DefaultLanguageNode;
      }

      return node;
    }

    /// <summary>
    /// Add a language to the hierarchy as a child language of its parent language.
    /// </summary>
    /// <param name="lanCode">Language code to add</param>
    /// <param name="parentLanCode">Language that will be a parent of the added language</param>
    public LanguagePreferenceHierarchyNode AddLanguage(string lanCode, string parentLanCode)
    {
      Preconditions.NotSilly(lanCode, "lanCode"); 
      Preconditions.NotSilly(parentLanCode, "parentLanCode"); 

      LanguagePreferenceHierarchyNode existingLanNode;

      // Adding the same language twice with the same parent is allowed and returns the node
      // already stored; only a different parent is rejected.
      if (this.nodes.TryGet(lanCode, out existingLanNode))
      {
        if (existingLanNode.ParentLanguage?.LanguageCode != parentLanCode)
        {
          throw new InvalidOperationException("Language '" + lanCode + "' was already added to language hierarchy with different parent language '" +
                                              existingLanNode.ParentLanguage?.LanguageCode + "'");
        }
      }

      LanguagePreferenceHierarchyNode parentLan;

      // The parent must already be in the hierarchy, so languages have to be added parent first.
      // Parent lookup also runs for a duplicate, so a repeat call with a removed or unknown parent
      // still throws.
      if (!this.nodes.TryGet(parentLanCode, out parentLan))
      {
        throw new InvalidOperationException("Parent language " + parentLanCode + " was not found in the hierarchy and thus child language " +
                                            lanCode + " cannot be added to it as a child language");
      }

      // A duplicate returns the node already stored, so callers holding that node still see the
      // single instance kept in the hierarchy.
      if (existingLanNode != null)
        return existingLanNode;

      existingLanNode = new LanguagePreferenceHierarchyNode(this, lanCode, parentLan);
      this.nodes.Add(existingLanNode);
      return existingLanNode;
    }

    /// <summary>
    /// Returns all languages in the hierarchy.
    /// </summary>
    /// <returns>A colletion of <see cref="LanguagePreferenceHierarchyNode"/> nodes.</returns>
    public IEnumerable<LanguagePreferenceHierarchyNode> GetAllNodes()
    {
      foreach (LanguagePreferenceHierarchyNode node in this.nodes)
      {
        yield return node;
      }
    }

    /// <summary>
    /// Traverse over all languages, rendering translation resources inherited from higher
    /// nodes below those inherited from low nodes, e.g.:
    /// 
    /// <example>
    /// en-au, en, iv                    &#091;en-AU&#093;
    /// en, iv                           &#091;en-AU&#093;
    /// iv                               &#091;iv&#093;
    /// </example>
    /// </summary>
    /// <returns>A sorted collection of all <see cref="LanguagePreferenceHierarchyNode"/> nodes.</returns>
    public IEnumerable<LanguagePreferenceHierarchyNode> GetSortedAllNodes()
    {
      foreach (LanguagePreferenceHierarchyNode node in this.nodes.GetSorted())
      {
        yield return node;
      }
    }

    /// <summary>
    /// Returns all language codes in the hierarchy.
    /// </summary>
    /// <returns>A colletion of language codes.</returns>
    public IEnumerable<string> GetAllLanguageCodes()
    {
      foreach (LanguagePreferenceHierarchyNode node in this.nodes)
      {
        yield return node.LanguageCode;
      }
    }

    /// <summary>
    /// Checks if a language is in the preference hierarchy.
    /// </summary>
    /// <param name="lanCode">Languge code to check.</param>
    /// <returns>True if a language is in the preference hierarchy, false otherwise.</returns>
    public bool HasLanguage(string lanCode)
    {
      LanguagePreferenceHierarchyNode node;

      return this.nodes.TryGet(lanCode, out node);
    }

    public object Clone()
    {
      LanguagePreferenceHierarchy clone = new LanguagePreferenceHierarchy(this.DefaultLanguageCode);

      foreach (LanguagePreferenceHierarchyNode node in this.GetAllNodes())
      {
        if (!clone.HasLanguage(node.LanguageCode))
        {
          clone.AddLanguage(node.LanguageCode, node.ParentLanguage.LanguageCode);
        }
      }

      return clone;
    }

    public string GetLanguageCodesAsJavascriptArray()
    {
      var sb = new StringBuilder("[");

      // With no nodes there is no leading comma to remove, so the result is just "[]".
      if (this.nodes.Count > 0)
      {
        foreach (LanguagePreferenceHierarchyNode node in this.nodes)
        {
          sb.AppendFormat(",\"{0}\"", node.LanguageCode);
        }

        // Drops the comma written before the first code, which sits right after the opening
        // bracket; for codes "iv" and "en" the text "[,"iv","en"" becomes "["iv","en"]".
        sb.Remove(1, 1);
      }

      sb.Append("]");
      return sb.ToString();
    }
  }

  public class LanguagePreferenceHierarchyNode
  {
    public readonly string LanguageCode;
    public readonly LanguagePreferenceHierarchyNode ParentLanguage = null;
    public readonly bool IsRootNode;
    public readonly LanguagePreferenceHierarchy Hierarchy;

    public static LanguagePreferenceHierarchyNode Current
    {
      get
      {
        // Resolved through the provider on each read, so the value can differ between calls.
        return LanguagePreferenceHierarchyProviderFactory.Singleton.Provider.CurrentLanguagePreferenceHierarchyNode;
      }
    }
    
    private System.Globalization.CultureInfo cultureInfo;
    private System.Globalization.CultureInfo cultureInfoForFormatting;

    public System.Globalization.CultureInfo CultureInfo
    {
      get
      {
        // Culture lookups are cached on first use; the cache is not guarded by a lock, so
        // concurrent first reads may each perform the lookup.
        if (this.cultureInfo == null)
        {
          this.cultureInfo = Globalization.GetCultureInfo(this.LanguageCode);
        }

        return this.cultureInfo;
      }
    }

    public System.Globalization.CultureInfo CultureInfoForFormatting
    {
      get
      {
        if (this.cultureInfoForFormatting == null)
        {
          this.cultureInfoForFormatting = Globalization.GetSpecificCultureInfo(this.LanguageCode);
        }

        return this.cultureInfoForFormatting;
      }
    }

    public string Name
    {
      get
      { 
        string name = this.CultureInfo.NativeName;
        // Capitalises the first character and lower-cases the rest of the native name, e.g.
        // "english (australia)" becomes "English (australia)". An empty native name would make
        // Substring(0, 1) throw.
        return name.Substring(0, 1).ToUpper() + name.Substring(1).ToLower();
      }
    }

    protected internal LanguagePreferenceHierarchyNode(LanguagePreferenceHierarchy hierarchy, string lanCode) : this(hierarchy, lanCode, null)
    {
    }

    protected internal LanguagePreferenceHierarchyNode(LanguagePreferenceHierarchy hierarchy, string lanCode, 
                                                       LanguagePreferenceHierarchyNode parentLanguage)
    {
      this.LanguageCode = lanCode;
      this.ParentLanguage = parentLanguage;
      // A node is the root exactly when it has no parent; only the default language node is
      // created that way.
      this.IsRootNode = parentLanguage == null;
      this.Hierarchy = hierarchy;
    }

    /// <summary>
    /// Renders the parents in proirity order just like .NET does in its CultureInfo.CurrentUICulture.
    /// E.g. me-mn-cyrl-x-jam-reg-1966-rev-2002, en-US.
    /// </summary>
    /// <returns>A javascript array.</returns>
    public string SequenceAsJavascriptArray()
    {
      var sb = new StringBuilder("[");

      for (LanguagePreferenceHierarchyNode node = this; node != null; node = node.ParentLanguage)
      {
        sb.AppendFormat(",\"{0}\"", node.LanguageCode);
      }

      // The loop always runs at least once because it starts from this node, so index 1 always
      // holds a leading comma to drop. For en-AU under en under iv the result is
      // "["en-AU","en","iv"]".
      sb.Remove(1, 1);
      sb.Append("]");

      return sb.ToString();
    }

    /// <summary>
    /// Renders the parents in proirity order just like .NET does in its CultureInfo.CurrentUICulture.
    /// E.g. me-mn-cyrl-x-jam-reg-1966-rev-2002, en-US.
    /// </summary>
    /// <returns>A comma separated list of language codes.</returns>
    public string SequenceAsString()
    {
      // A root node has no parents, so its sequence is just its own code. Otherwise codes run from
      // this node up to the root, joined by commas with no spaces, e.g. "en-AU,en,iv".
      if (!this.IsRootNode)
      {
        var result = new StringBuilder();

        for (LanguagePreferenceHierarchyNode node = this; node != null; node = node.ParentLanguage)
        {
          if (result.Length > 0) result.Append(',');

          result.Append(node.LanguageCode);
        }

        return result.ToString();
      }
      else
      {
        return this.LanguageCode;
      }
    }

    /// <summary>
    /// Equality and hashing use only the language code, so nodes from different hierarchies with
    /// the same code compare equal.
    /// </summary>
    public override int GetHashCode()
    {
      return this.LanguageCode.GetHashCode();
    }

    public override bool Equals(object obj)
    {
      // Casts without a type check, so comparing with an object that is not a node throws.
      if (!object.ReferenceEquals(obj, null))
      {
        return this.LanguageCode == ((LanguagePreferenceHierarchyNode)obj).LanguageCode;
      }

      return false;
    }
  }
}
