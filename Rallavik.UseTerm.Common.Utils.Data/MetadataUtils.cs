/*
 * Reflection helpers for finding a single attribute of a given type on a member or along a type's
 * base chain, and for inspecting list and nullable types. The TryGetAttribute overloads each call
 * the next one, adding defaults on the way (inherited lookup, no filter, no alternative filter),
 * until the overload taking a member name and an attribute array decides. That last overload
 * chooses among several attributes of the same type and throws when the choice is ambiguous.
 */
using System;
using System.Collections;
using System.Linq;
using System.Reflection;

namespace Rallavik.UseTerm.Common.Utils.Data
{
    public static class MetadataUtils
    {
        /// <summary>
        /// Instance members of any visibility, for reflection lookups such as GetProperties.
        /// </summary>
        public const BindingFlags INSTANCE_PRIVATE_PUBLIC_FLAGS = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Returns default(TAttribute), null for attribute classes, when nothing is found; several
        /// attributes of the type on the member throw because no filter is given.
        /// </summary>
        public static TAttribute TryGetAttribute<TAttribute>(this MemberInfo from)
        {
            TAttribute result;
            TryGetAttribute(from, out result);
            return result;
        }

        /// <summary>
        /// Walks up the base types without inherited lookup, so the type that actually declares the
        /// attribute is reported. Value types are checked only on themselves, object itself is
        /// never checked, and an interface, having no base type, only on itself.
        /// </summary>
        public static bool TryFindAttributeThroughInheritancehierarchy<TAttribute>(this Type startFromType, out TAttribute attr, out Type foundAtType) where TAttribute: Attribute
        {
        	// Each level is checked with inherit false, e.g. for C deriving from B with the
        	// attribute only on B, C fails and B is returned as foundAtType.
        	while (startFromType != null && startFromType != typeof(object))
        	{
        		if (startFromType.TryGetAttribute(false, out attr))
        		{
					foundAtType = startFromType;
					return true;
        		}
				if (startFromType.IsValueType) break;
        		startFromType = startFromType.BaseType;
        	}
        	attr = null;
			foundAtType = null;
			return false;
        }

        public static bool TryGetAttribute<TAttribute>(this MemberInfo from, out TAttribute foundAttribute)
        {
            return TryGetAttribute(from, true, out foundAttribute);
        }

        public static bool TryGetAttribute<TAttribute>(this MemberInfo from, bool inherit, out TAttribute foundAttribute)
        {
            return TryGetAttribute(from, inherit, (Func<TAttribute, bool>)null, out foundAttribute);
        }

        public static bool TryGetAttribute<TAttribute>(this MemberInfo from, bool inherit, Func<TAttribute, bool> filter, out TAttribute foundAttribute)
        {
            return TryGetAttribute(from, inherit, filter, null, out foundAttribute);
        }

        /// <summary>
        /// GetCustomAttributes returns only attributes assignable to TAttribute, so the casts in
        /// the final overload hold.
        /// </summary>
        public static bool TryGetAttribute<TAttribute>(this MemberInfo from, bool inherit, Func<TAttribute, bool> filter, Func<TAttribute, bool> alternativeFilter, out TAttribute foundAttribute)
        {
        	return TryGetAttribute(from.Name, from.GetCustomAttributes(typeof(TAttribute), inherit), filter, alternativeFilter, out foundAttribute);
        }

        /// <summary>
        /// With several attributes a filter is required: at most one may match it, and if none
        /// does, the single match of the alternative filter is used; two matches of either kind
        /// throw. An attribute passing the filter is not tested against the alternative. A single
        /// attribute is taken when there is no filter or either filter accepts it, and an empty
        /// array returns false. Example: A(x) and A(y) with a filter for x yield A(x).
        /// </summary>
        public static bool TryGetAttribute<TAttribute>(string memberName, object[] memberAttrs, Func<TAttribute, bool> filter, Func<TAttribute, bool> alternativeFilter, out TAttribute foundAttribute)
        {
			foundAttribute = default(TAttribute);
            if(memberAttrs.Length > 1)
            {
                if (filter == null) throw new InvalidOperationException("More than one attribute of type " + typeof(TAttribute).FullName + " are defined at MemberInfo " + memberName);
                bool found = false;
                bool alternativeFound = false;
				TAttribute alternativeAttr = default(TAttribute);
                foreach (TAttribute attr in memberAttrs)
                {
                    if (filter(attr))
                    {
                        if (found) throw new InvalidOperationException("More than one attribute of type " + typeof(TAttribute).FullName + " matching the same criteria are defined at MemberInfo " + memberName);
                        foundAttribute = attr;
                        found = true;
                    }
                    else if(alternativeFilter != null && alternativeFilter(attr))
                    {
                        if (alternativeFound) throw new InvalidOperationException("More than one attribute of type " + typeof(TAttribute).FullName + " matching the same alternative criteria are defined at MemberInfo " + memberName);
                        alternativeFound = true;
                        alternativeAttr = attr;
                    }
                }

                if (!found && alternativeFound)
                {
                    foundAttribute = alternativeAttr;
                    return true;
                }
                return found;
            }

            if (memberAttrs.Length == 1)
            {
                var attr = (TAttribute)memberAttrs[0];
                if (filter == null || filter(attr) || (alternativeFilter != null && alternativeFilter(attr)))
                {
                    foundAttribute = attr;
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Takes the type of the first property named "Item" that GetProperties returns, which is
        /// the indexer's default name, so List&lt;string&gt; gives string; a type without such a
        /// property throws.
        /// </summary>
        public static Type GetListItemType(this Type listType)
        {
            PropertyInfo[] propertyInfos = listType.GetProperties(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Public);
            PropertyInfo defaultMember = propertyInfos.FirstOrDefault(pt => pt.Name == "Item");
            if (defaultMember == null)
            {
                throw new InvalidOperationException(string.Format("Cannot derive item type of list {0}", listType.FullName));
            }
            return defaultMember.PropertyType;
        }

        /// <summary>
        /// Checks only the non-generic IList, so arrays and List&lt;T&gt; pass but a type
        /// implementing only IList&lt;T&gt; does not.
        /// </summary>
        public static bool IsListType(this Type type)
        {
            return typeof(IList).IsAssignableFrom(type);
        }

		/// <summary>
		/// Unwraps Nullable&lt;T&gt; one level, e.g. int? gives int; any other type is returned
		/// unchanged.
		/// </summary>
		public static Type GetNotNullableType(Type type)
		{
			if(type.IsGenericType && type.GetGenericTypeDefinition()==typeof(Nullable<>))
			{
				type = type.GetGenericArguments()[0];
			}
			return type;
		}
    }
}
