/*
 * Keyed set of strings where each string is its own key; Set passes the value to AddOrReplace, and
 * the params constructor fills the set from an array.
 */
using System.Collections.Generic;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public class StringSet : KeyedSet<string, string>
	{
		public StringSet() { }
		
		public void Set(string value)
		{
			AddOrReplace(value);
		}
		public StringSet(IEqualityComparer<string> comparer) : base(comparer) { }
		public StringSet(params string[] strings)
		{
			Fill(strings);
		}

		protected override string GetKeyForItem(string item)
		{
			return item;
		}
	}
}
