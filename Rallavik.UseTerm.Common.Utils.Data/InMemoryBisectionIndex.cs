/*
 * Keeps a list of items sorted by a key taken from each item through an accessor delegate and
 * answers lookups by binary search. EnsureSorted builds the sorted list lazily, from the owner
 * list when one is given or empty otherwise, and Purge drops it so the next access rebuilds it.
 * When the owner raises change events, added and removed items are inserted into or removed from
 * an already built list. With threadSafe set, reads take the reader lock and changes the writer
 * lock; public reads call EnsureSorted first, outside the reader lock, because building may need
 * the writer lock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public class InMemoryBisectionIndex<TKey, TItem>: IEnumerable<TItem>
        where TKey: IComparable
        where TItem: class
    {
		/// <summary>
		/// Set only when the constructor gets a change-notifying owner that is also an
		/// IList&lt;TItem&gt;; EnsureSorted copies it when building.
		/// </summary>
		private IList<TItem> ownerList;
		/// <summary>
		/// The sorted list itself; null means not yet built or purged, so every access goes through
		/// EnsureSorted to rebuild it.
		/// </summary>
		private List<TItem> indexes;
		private InnerComparerForSorting comparer;
		private SortOrder sortOrder;
		private Func<TItem, TKey> accessor;
		private bool threadSafe;
		private readonly ReaderWriterLock lck = new ReaderWriterLock();

		public SortOrder SortOrder
		{
			get { return sortOrder; }
		}

		public bool ThreadSafe
		{
			get { return threadSafe; }
		}

		/// <summary>
		/// Shared read-only result for FindAll misses, so a miss allocates nothing; adding to it
		/// throws NotSupportedException.
		/// </summary>
		private static ReadOnlyCollection<TItem> emptyList = new List<TItem>(0).AsReadOnly();

		/// <summary>
		/// Returns one item with the key, or null on a miss; with duplicate keys it is whichever
		/// equal item the bisection lands on, not necessarily the first in sort order.
		/// </summary>
		public TItem this[TKey key]
        {
            get
            {
            	var list = EnsureSorted();
            	try
				{
					if(threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
					int foundIdx = BinarySearch(list, key);
					return foundIdx < 0 ? null : list[foundIdx];
				}
				finally
				{
					if(threadSafe) lck.ReleaseReaderLock();
				}
            }
        }

		public int Count
		{
			get
			{
				List<TItem> list = EnsureSorted();
				return list.Count;
			}
		}

		public bool Contains(TKey key)
		{
			List<TItem> list = EnsureSorted();
			try
			{
				if(threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
				int middlePosition = BinarySearch(list, key);
				return middlePosition >= 0;
			}
			finally
			{
				if(threadSafe) lck.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// On a hit returns a new list of all items with the key; on a miss the shared read-only
		/// empty list.
		/// </summary>
		public IList<TItem> FindAll(TKey key)
        {
            List<TItem> list = EnsureSorted();
			try
			{
				if(threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
				int middlePosition = BinarySearch(list, key);
				return middlePosition >= 0 ? FindAll(key, list, middlePosition) : emptyList;
			}
			finally
			{
				if(threadSafe) lck.ReleaseReaderLock();
			}
		}

        /// <summary>
        /// Returns the position in sort order on a hit, or the bitwise complement of the insertion
        /// point on a miss, the same convention List&lt;T&gt;.BinarySearch uses.
        /// </summary>
        public int BinarySearch(TKey key)
        {
            List<TItem> list = EnsureSorted();
			try
			{
				if(threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
				return BinarySearch(list, key);
			}
			finally
			{
				if(threadSafe) lck.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// The index is into the sorted order, not the owner list's order.
		/// </summary>
		public TItem GetItemAt(int idx)
		{
			List<TItem> list = EnsureSorted();
			try
			{
				if(threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
				return list[idx];
			}
			finally
			{
				if(threadSafe) lck.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Equal keys sit next to each other in the sorted list, so walking outward from the hit
		/// until a key differs collects every match. The result starts with the hit, then left
		/// neighbours nearest first, then right neighbours.
		/// </summary>
		private IList<TItem> FindAll(TKey key, List<TItem> list, int middlePosition)
		{
			var result = new List<TItem>(2) { list[middlePosition] };
			// walk left
			int idx = middlePosition - 1;
			while (idx >= 0)
			{
				TItem o = list[idx];
				if(Comparer<TKey>.Default.Compare(accessor(o), key) == 0) result.Add(o);
				else break;
				idx--;
			}
			// walk right
			for (int i = middlePosition + 1; i < list.Count; i++)
			{
				TItem o = list[i];
				if(Comparer<TKey>.Default.Compare(accessor(o), key) == 0) result.Add(o);
				else break;
			}
			return result;
		}

		public InMemoryBisectionIndex(Func<TItem, TKey> accessor)
			: this(null, accessor, SortOrder.Ascending)
		{
		}

		public InMemoryBisectionIndex(ISynchronizableObject ownerListNotifiable, Func<TItem, TKey> accessor)
			: this(ownerListNotifiable, accessor, SortOrder.Ascending)
		{
		}

		public InMemoryBisectionIndex(ISynchronizableObject ownerListNotifiable, Func<TItem, TKey> accessor, SortOrder sortKind)
            : this(ownerListNotifiable, accessor, sortKind, false)
        {
        }

		/// <summary>
		/// The owner must be both a change notifier and an IList&lt;TItem&gt;; without an owner the
		/// index starts empty and holds only what Add puts in. The comparer gets the same accessor
		/// and order the bisection uses, so sorting and searching agree.
		/// </summary>
		public InMemoryBisectionIndex(ISynchronizableObject ownerListNotifiable, Func<TItem, TKey> accessor, SortOrder sortKind, bool threadSafe)
        {
            Preconditions.NotNull(accessor, nameof(accessor));
            if (ownerListNotifiable != null)
            {
                Preconditions.Ensure(ownerListNotifiable is IList<TItem>, "ownerListNotifiable is IList<TItem>");
                ownerList = (IList<TItem>)ownerListNotifiable;
                ownerListNotifiable.SynchronizeChange += new NotifyChangedEventHandler(ownerList_ObjectChanged);
            }

            sortOrder = sortKind;
            this.accessor = accessor;
        	this.threadSafe = threadSafe;
            comparer = new InnerComparerForSorting(accessor, sortOrder);
        }

		/// <summary>
		/// Only drops the sorted list; the next access rebuilds it from the owner list, or as an
		/// empty list when there is no owner, so items added only through Add are gone.
		/// </summary>
		public void Purge()
		{
			try
			{
				if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
				indexes = null;
			}
			finally
			{
				if(threadSafe) lck.ReleaseWriterLock();
			}
		}

		/// <summary>
		/// Bisection over the sorted list in which a null item or null key counts as lower than any
		/// non-null key. On a miss it returns ~left: searching 4 in keys 1, 3, 5 moves left to 2
		/// after seeing 3, then right to 1 after seeing 5, and returns ~2, which is -3.
		/// </summary>
		private int BinarySearch(List<TItem> array, TKey key)
		{
			bool keyIsNull = key == null;

			int left = 0;
			int right = array.Count - 1;
			while (left <= right)
			{
				// calculating the center little bit different to avoid an overflow
				// in the normal case the value should be the same as when calculating the mean 
				int idx = left + ((right - left) >> 1);

				// comparing maybe by value and null values
				int diff;
				TKey o = default(TKey);
				TItem oi = array[idx];
				if (oi != null) o = accessor(oi);
				if (o == null)
				{
					// Only a null key counts as null; a value type's zero key is compared by value.
					diff = keyIsNull ? 0 : -1;
				}
				else
				{
					diff = o.CompareTo(key);
				}
				// Negating the comparison for descending order lets the same left and right moves
				// work on a list sorted high to low.
				if (sortOrder == SortOrder.Descending) diff = -diff;

				if (diff == 0)
				{
					// found 
					return idx;
				}
				else if (diff < 0)
				{
					// maybe right side
					left = idx + 1;
				}
				else
				{
					// maybe left side
					right = idx - 1;
				}
			}

			// key doesnt exist
			return ~left;
		}

		/// <summary>
		/// Double-checked build: the unlocked read skips locking once the list exists, and the
		/// second read under the writer lock keeps two threads from both building it. The field is
		/// set only after sorting finishes.
		/// </summary>
		private List<TItem> EnsureSorted()
		{
			List<TItem> list = indexes;
			if (list == null)
			{
				try
				{
					if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
					list = indexes;
					if (list == null)
					{
						if (ownerList != null)
						{
							list = new List<TItem>(ownerList);
							list.Sort(comparer);
						}
						else
						{
							list = new List<TItem>();
						}
						indexes = list;
					}
				}
				finally
				{
					if(threadSafe) lck.ReleaseWriterLock();
				}
			}
			return list;
		}

		public int Add(TItem item)
        {
            try
            {
				if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
				return AddItemToIndex(item);
            }
            finally
            {
				if(threadSafe) lck.ReleaseWriterLock();
            }
        }

        public void Add(IEnumerable<TItem> items)
        {
            try
            {
				if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
				foreach(var item in items) AddItemToIndex(item);
            }
            finally
            {
				if(threadSafe) lck.ReleaseWriterLock();
            }
        }

		/// <summary>
		/// On a miss the complement gives back the insertion point, e.g. -3 becomes 2; on a hit the
		/// item is inserted at the found position, in front of that equal item, so the order stays
		/// sorted.
		/// </summary>
		private int AddItemToIndex(TItem item)
		{
			List<TItem> list = EnsureSorted();
			int middlePosition = BinarySearch(list, accessor(item));
			if (middlePosition < 0) middlePosition = ~middlePosition;
			list.Insert(middlePosition, item);
			return middlePosition;
		}

		public void Remove(IEnumerable<TItem> items)
		{
			try
			{
				if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
				foreach(TItem item in items) RemoveItemFromIndex(item);
			}
			finally
			{
				if(threadSafe) lck.ReleaseWriterLock();
			}
		}

		public void Remove(TItem item)
		{
			try
			{
				if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
				RemoveItemFromIndex(item);
			}
			finally
			{
				if(threadSafe) lck.ReleaseWriterLock();
			}
		}

        /// <summary>
        /// Removes the exact instance by reference, since TItem is a class: the hit may be another
        /// item with an equal key, so the run of equal keys is searched on both sides. An item not
        /// found, or a key not present, leaves the list unchanged.
        /// </summary>
        private void RemoveItemFromIndex(TItem item)
		{
			List<TItem> list = EnsureSorted();
			TKey key = accessor(item);
			int middlePosition = BinarySearch(list, key);
			if (middlePosition >= 0)
			{
				// the found item is another one with the same key
				if (list[middlePosition] != item)
				{
					// walk left
					int idx = middlePosition - 1;
					while (idx >= 0)
					{
						TItem o = list[idx];
						if (Comparer<TKey>.Default.Compare(accessor(o), key) == 0)
						{
							if (item == o)
							{
								list.RemoveAt(idx);
								return;
							}
						}
						else break;
						idx--;
					}
					// walk right
					for (int i = middlePosition + 1; i < list.Count; i++)
					{
						TItem o = list[i];
						if (Comparer<TKey>.Default.Compare(accessor(o), key) == 0)
						{
							if (item == o)
							{
								list.RemoveAt(i);
								return;
							}
						}
						else break;
					}
					// not found
					return;
				}

				// keys are equal, so remove it directly
				list.RemoveAt(middlePosition);
			}
		}

        /// <summary>
        /// Changes are applied only to a built list; when none is built nothing is done, since the
        /// next EnsureSorted copies the owner list as it then stands. Change kinds other than add
        /// and remove are ignored.
        /// </summary>
        private void ownerList_ObjectChanged(object sender, NotifyChangedEventArgs e)
        {
            try
            {
				if(threadSafe) lck.AcquireWriterLock(Timeout.Infinite);

				if (indexes != null)
				{
					if (e.Change.Kind == ChangeKind.ItemAdded)
					{
						AddItemToIndex((TItem)e.Change.ValueOrItem);
					}
					else if (e.Change.Kind == ChangeKind.ItemRemoved)
					{
						RemoveItemFromIndex((TItem)e.Change.ValueOrItem);
					}
				}
            }
            finally
            {
				if(threadSafe) lck.ReleaseWriterLock();
            }
        }

		/// <summary>
		/// With threadSafe set, the enumerator runs over a copy taken under the reader lock, so
		/// later changes do not affect it; otherwise it is the live list's enumerator, which throws
		/// if the index changes during enumeration.
		/// </summary>
		public IEnumerator<TItem> GetEnumerator()
		{
			List<TItem> list = EnsureSorted();
			if(threadSafe)
			{
				try
				{
					lck.AcquireReaderLock(Timeout.Infinite);
					// enumerating has to be made on another list to avoid breaking the chain 
					// through a foreach-loop seeking through the complete collection
					var newList = new List<TItem>(list.Count);
					newList.Fill(list);
					return newList.GetEnumerator();
				}
				finally
				{
					lck.ReleaseReaderLock();
				}
			}
			else
			{
				return list.GetEnumerator();
			}
		}

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        /// <summary>
        /// Sorts by the accessor's key through Comparer&lt;TKey&gt;.Default, which orders null keys
        /// before all others; the coefficient of -1 reverses that for descending order.
        /// </summary>
        private class InnerComparerForSorting: IComparer<TItem>
        {
			private Func<TItem, TKey> accessor;
			private int sortCoefficient = 1;

			public InnerComparerForSorting(Func<TItem, TKey> accessor, SortOrder sortOrder)
            {
                this.accessor = accessor;
                if(sortOrder == SortOrder.Descending) sortCoefficient = -1;
            }

            public int Compare(TItem x, TItem y)
            {
                TKey xKey = accessor(x);
                TKey yKey = accessor(y);
                return Comparer<TKey>.Default.Compare(xKey, yKey) * sortCoefficient;
            }
        }
    }
}
