/*
 * Holds ChangeInfo records in a list and answers questions about them: the items of added or
 * removed changes, cast to a type the caller picks; enumeration in list order; and copying every
 * record into another set, which then holds the same references.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	/// <summary>
	/// Журнал изменений отслеживаемой коллекции в порядке их появления.
	/// </summary>
	public class ChangeInfoSet : IEnumerable<ChangeInfo>
	{
		private readonly List<ChangeInfo> changes = new List<ChangeInfo>();

		public void Add(ChangeInfo change)
		{
			changes.Add(change);
		}

		public bool Remove(ChangeInfo change)
		{
			return changes.Remove(change);
		}

		public IEnumerable<T> GetAddedItems<T>()
		{
			return GetItems<T>(ChangeKind.ItemAdded);
		}

		public IEnumerable<T> GetRemovedItems<T>()
		{
			return GetItems<T>(ChangeKind.ItemRemoved);
		}

		private IEnumerable<T> GetItems<T>(ChangeKind kind)
		{
			// Nothing is read until the result is enumerated, so later Add or Remove calls are
			// seen, and a ValueOrItem that is not a T throws InvalidCastException only then.
			return changes.Where(c => c.Kind == kind).Select(c => (T)c.ValueOrItem);
		}

		/// <summary>
		/// Replaces the entries of target with this set's entries.
		/// </summary>
		public void CloneTo(ChangeInfoSet target)
		{
			target.changes.Clear();
			target.changes.AddRange(changes);
		}

		public IEnumerator<ChangeInfo> GetEnumerator()
		{
			return changes.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
