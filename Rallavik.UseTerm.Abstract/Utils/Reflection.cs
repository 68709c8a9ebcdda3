/*
 * Finds the types in the executing assembly that derive from or implement a given type, leaving
 * out that type itself. Both the type arrays and their names are cached per parent type. The
 * caches are filled on first request and are never cleared.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Reflection;

namespace Rallavik.UseTerm.Abstract.Utils {
  public static class Reflection {
    private static Dictionary<Type, Type[]> subtypes =
      new Dictionary<Type, Type[]>();

    private static Dictionary<Type, StringCollection> subTypeNames =
      new Dictionary<Type, StringCollection>();

    public static Type[] GetSubTypes(Type parentType) {
      Type[] result = null;
      if (!subtypes.TryGetValue(parentType, out result)) {
        var list = new List<Type>();
        // Only the assembly this code is compiled into is scanned. Interfaces and abstract types
        // that qualify are included too, since IsAssignableFrom accepts them.
        foreach (var type in Assembly.GetExecutingAssembly().GetTypes())
          if (parentType.IsAssignableFrom(type) && type != parentType)
            list.Add(type);
        result = list.ToArray();
        subtypes[parentType] = result;
      }
      return result;
    }
    /// <summary>
    /// Returns the cached StringCollection itself, so a caller that changes it changes what later
    /// calls return.
    /// </summary>
    public static StringCollection GetSubTypeNames(Type parentType) {
      StringCollection result = null;
      if (!subTypeNames.TryGetValue(parentType, out result)) {
        result = new StringCollection();
        foreach (var type in GetSubTypes(parentType))
          result.Add(type.Name);
        subTypeNames[parentType] = result;
      }
      return result;
    }
  }
}
