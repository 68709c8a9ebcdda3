/*
 * Extension helpers for filling hashtables, dictionaries and lists from argument arrays or other
 * sequences, for normalizing and splitting strings, for caching values in a tagged object's Tag
 * store, and for copying a memory stream into a new reader. The methods hold no shared mutable
 * state; the only statics are a shared empty string array and the default comma and semicolon
 * separators used by SplitAndTrim. Some helpers build on others, such as CloneList through Fill
 * and ToLowerCaseOrNull through GetTrimmedOrNull.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public static class ExtensionMethods
    {
    	/// <summary>
    	/// Reads the arguments as alternating key and value, e.g. FillWithPairs("a", 1, "b", 2)
    	/// adds a→1 and b→2, and returns the same table so calls can be chained; an odd count fails
    	/// the precondition and a key already present makes Hashtable.Add throw.
    	/// </summary>
    	public static Hashtable FillWithPairs(this Hashtable h, params object[] keyValuePairs)
    	{
    		Preconditions.Ensure(keyValuePairs.Length%2==0, "keyValuePairs.Length is multiple of 2");
    		for (int i = 0; i < keyValuePairs.Length; i += 2)
    		{
    			h.Add(keyValuePairs[i], keyValuePairs[i + 1]);
    		}
    		return h;
    	}

		/// <summary>
		/// Same pairing as the Hashtable overload, but each key and value is cast to TKey and
		/// TValue, so a wrongly typed argument throws InvalidCastException and a duplicate key
		/// throws from Add.
		/// </summary>
		public static IDictionary<TKey, TValue> FillWithPairs<TKey, TValue>(this IDictionary<TKey, TValue> h, params object[] keyValuePairs)
		{
			Preconditions.Ensure(keyValuePairs.Length % 2 == 0, "keyValuePairs.Length is multiple of 2");
			for (int i = 0; i < keyValuePairs.Length; i += 2)
			{
				h.Add((TKey)keyValuePairs[i], (TValue)keyValuePairs[i + 1]);
			}
			return h;
		}

        /// <summary>
        /// Makes a new list of the same type holding the same element references in the same order;
        /// the elements themselves are not cloned. A null list gives null instead of failing the
        /// Fill precondition.
        /// </summary>
        public static T CloneList<T>(this T list) where T: class, IList, new()
        {
            if(list == null) return null;
            T clone = new T();
            clone.Fill(list);
            return clone;
        }

        /// <summary>
        /// Appends in enumeration order without clearing, so existing items stay in front of the
        /// new ones.
        /// </summary>
        public static void Fill<T>(this IList<T> what, IEnumerable<T> with)
        {
            Preconditions.NotNull(what, "what");
            Preconditions.NotNull(with, "with");
            foreach(T item in with)
            {
                what.Add(item);
            }
        }

        public static void Fill(this IList what, IEnumerable with)
        {
            Preconditions.NotNull(what, "what");
            Preconditions.NotNull(with, "with");
            foreach (object item in with)
            {
                what.Add(item);
            }
        }

        /// <summary>
        /// The three dictionary fills differ only on keys already present: FillAdd throws from Add,
        /// FillReplace overwrites so the last value wins, and FillSkip keeps the first value,
        /// including for repeats inside the sequence itself.
        /// </summary>
        public static void FillAdd<TKey, TValue>(this IDictionary<TKey, TValue> what, IEnumerable<KeyValuePair<TKey, TValue>> with)
        {
            Preconditions.NotNull(what, "what");
            Preconditions.NotNull(with, "with");
            foreach (var item in with)
            {
                what.Add(item.Key, item.Value);
            }
        }

        public static void FillReplace<TKey, TValue>(this IDictionary<TKey, TValue> what, IEnumerable<KeyValuePair<TKey, TValue>> with)
        {
            Preconditions.NotNull(what, "what");
            Preconditions.NotNull(with, "with");
            foreach (var item in with)
            {
                what[item.Key] = item.Value;
            }
        }

		public static void FillSkip<TKey, TValue>(this IDictionary<TKey, TValue> what, IEnumerable<KeyValuePair<TKey, TValue>> with)
        {
            Preconditions.NotNull(what, "what");
            Preconditions.NotNull(with, "with");
            foreach (var item in with)
            {
            	if(!what.ContainsKey(item.Key)) what.Add(item.Key, item.Value);
            }
        }

        /// <summary>
        /// Null elements add no text but still get a separator once something has been written:
        /// [null, "a", null, "b"] with "," gives "a,,b". Because the check is on the builder
        /// length, a leading null or empty element adds no separator.
        /// </summary>
        public static string JoinToString(this IEnumerable list, string separator)
        {
            var sb = new StringBuilder();
            foreach (var o in list)
            {
                if (sb.Length > 0) sb.Append(separator);
                if (o != null) sb.Append(o.ToString());
            }
            // An empty input, or one whose elements all produce no text, returns null instead of
            // an empty string.
            return sb.Length == 0 ? null : sb.ToString();
        }

		/// <summary>
		/// Whitespace-only input also returns null, so callers need only test for null.
		/// </summary>
		public static string GetTrimmedOrNull(this string s)
		{
			if(s == null) return null;
			s = s.Trim();
			return s.Length == 0 ? null : s;
		}

        /// <summary>
        /// Trims first, so "  ABC " becomes "abc"; the invariant culture keeps the result
        /// independent of the current thread's culture.
        /// </summary>
        public static string ToLowerCaseOrNull(this string s)
		{
        	s = GetTrimmedOrNull(s);
			return s == null ? null : s.ToLower(CultureInfo.InvariantCulture);
		}

        /// <summary>
        /// Shared zero-length result that SplitAndTrim returns for null or empty input.
        /// </summary>
        private static readonly string[] EmptyStrings = new string[0];

		/// <summary>
		/// Drops one leading underscore and lowercases only the first character: "_FooBar" becomes
		/// "fooBar". A string of just "_" fails the second precondition.
		/// </summary>
		public static string ToCamelCase(this string s)
        {
			Preconditions.NotEmpty(s, "s");
        	if(s[0]=='_')
        	{
        		s = s.Substring(1);
				Preconditions.NotEmpty(s, "s after cutting '_'");
				
        	}
            string first = s.Substring(0, 1).ToLower(CultureInfo.InvariantCulture);
            return first + s.Substring(1);
        }

        /// <summary>
        /// Mirror of ToCamelCase with an uppercase first character: "_fooBar" becomes "FooBar".
        /// </summary>
        public static string ToPascalCase(this string s)
        {
			Preconditions.NotEmpty(s, "s");
			if (s[0] == '_')
			{
				s = s.Substring(1);
				Preconditions.NotEmpty(s, "s after cutting '_'");

			}
			string first = s.Substring(0, 1).ToUpper(CultureInfo.InvariantCulture);
            return first + s.Substring(1);
        }

        /// <summary>
        /// Compares only the last character against each given character; null or empty input, or
        /// no characters passed, returns false.
        /// </summary>
        public static bool EndsWith(this string s, params char[] chars)
        {
            if (string.IsNullOrEmpty(s)) return false;

            char lastChar = s[s.Length - 1];

            for (int i = 0; i < chars.Length; i++)
            {
                if (lastChar == chars[i]) return true;
            }
            return false;
        }

        private static readonly char[] Separators = new[] { ',', ';' };

        /// <summary>
        /// Removes empty entries by default; passing no separators falls back to comma and
        /// semicolon.
        /// </summary>
        public static string[] SplitAndTrim(this string s, params char[] separators)
        {
			return SplitAndTrim(s, StringSplitOptions.RemoveEmptyEntries, separators);
        }

        public static string[] SplitAndTrim(this string s, StringSplitOptions options, params char[] separators)
        {
            if (string.IsNullOrEmpty(s)) return EmptyStrings;

            if (separators.Length == 0) separators = Separators;

            // Empty entries are removed before trimming, so whitespace-only pieces survive as
            // empty strings: " , a" splits into " " and " a" and returns "" and "a".
            string[] splitted = s.Split(separators, options);
            for (int i = 0; i < splitted.Length; i++)
            {
                splitted[i] = splitted[i].Trim();
            }
            return splitted;
        }

        /// <summary>
        /// Runs the delegate only when the key is missing from the Tag store and stores its result,
        /// even null, so later calls return the stored value without running it again. A null
        /// object returns default(T) without calling the delegate, and a stored value of another
        /// type makes the cast throw.
        /// </summary>
        public static T GetTag<T>(this ITagged taggedObject, string key, Call<T> codeToGetInfoIfNotStored)
        {
        	if(taggedObject == null) return default(T);
			object o;
			if(!taggedObject.Tag.TryGetValue(key, out o))
			{
				o = codeToGetInfoIfNotStored();
				taggedObject.Tag.Add(key, o);
			}
            return (T)o;
        }

        /// <summary>
        /// Uses char.IsNumber, which also accepts non-ASCII Unicode numeric characters and rejects
        /// signs, decimal points and spaces; the empty string has nothing to reject and returns
        /// true.
        /// </summary>
        public static bool IsNumeric(this string s)
        {
            if(s == null) return false;
            char[] chars = s.ToCharArray();
            for (int i = 0; i < chars.Length; i++)
            {
                if(!char.IsNumber(chars[i]))
                {
                    return false;
                }
            }
            return true;
        }

        public static IEnumerable<T> AsEnumerable<T>(this T obj)
        {
            return new SingleEnumerableEx<T>(obj);
        }

        /// <summary>
        /// Clones the stream, do not forget to close the stream!
        /// </summary>
        public static StreamReader CloneToReusableStreamReader(this Stream stream, Encoding encoding)
        {
            // The cast requires a MemoryStream. ToArray copies the whole content regardless of
            // position, and copying the position lets the reader start where the source stood,
            // while reads on the reader leave the source untouched.
            var source = (MemoryStream)stream;
            var clonedStream = new MemoryStream(source.ToArray());
            clonedStream.Position = source.Position;
            return new StreamReader(clonedStream, encoding);
        }
    }
}
