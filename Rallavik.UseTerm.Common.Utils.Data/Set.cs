/*
 * A keyed set whose items are their own keys, so equal items are rejected.
 */
using Rallavik.UseTerm.Common.Utils.Data.Properties;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public class Set<T> : KeyedSet<T, T>
	{
		protected override T GetKeyForItem(T item) {
			return item;
		}
	}
}
