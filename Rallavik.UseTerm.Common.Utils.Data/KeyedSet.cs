/*
 * Holds items that are each identified by a key taken from the item, and rejects duplicate keys.
 * Below a threshold, lookups scan the item list and only a count of keys is kept. Once an add
 * finds that count equal to the threshold, a Dictionary is built from the current items and kept
 * in step from then on, even after a clear. The Bag base drives changes through hooks:
 * OnItemInserting registers the key and throws on a duplicate, and the rollback hooks reverse that
 * registration.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Utils.Data.Properties;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public abstract class KeyedSet<TKey, TItem> : Bag<TItem> {
		private const int defaultThreshold = 4;
		protected Dictionary<TKey, TItem> dict;
		private IEqualityComparer<TKey> comparer;
		int keyCount;
		int threshold;

		#region abstract methods
		protected abstract TKey GetKeyForItem(TItem item);
		#endregion

		#region constructor
		protected KeyedSet()
			: this(null) {
		}
		protected KeyedSet(IEqualityComparer<TKey> comparer)
			: this(comparer, defaultThreshold) {
		}
		/// <summary>
		/// A threshold of -1 becomes Int32.MaxValue, so in effect no dictionary is built, and
		/// values below -1 fail the check. With the default of 4, adds one to four raise keyCount
		/// from 0 to 4 and the fifth add builds the dictionary.
		/// </summary>
		protected KeyedSet(IEqualityComparer<TKey> comparer, int dictionaryCreationThreshold) {
			if (comparer == null)
				comparer = EqualityComparer<TKey>.Default;
			if (dictionaryCreationThreshold == -1)
				dictionaryCreationThreshold = Int32.MaxValue;
			Preconditions.Ensure(dictionaryCreationThreshold >= -1, "dictionaryCreationThreshold >= -1");
			this.comparer = comparer;
			this.threshold = dictionaryCreationThreshold;
		}
		#endregion

		#region nonstandard collection methods
		public void FillOrReplace(IEnumerable<TItem> from) {
			Preconditions.NotNull(from, "from");
			foreach (TItem item in from) {
				AddOrReplace(item);
			}
		}

		/// <summary>
		/// The item holding the same key is removed and the new one added, rather than replaced in
		/// its old slot.
		/// </summary>
		public void AddOrReplace(TItem item) {
			Preconditions.NotNull(item, "item");
			if (Contains(item))
				Remove(item);
			Add(item);
		}

		public void FillOrSkip(IEnumerable<TItem> items) {
			foreach (TItem item in items) {
				AddOrSkip(item);
			}
		}
		public void AddOrSkip(TItem item) {
			Preconditions.NotNull(item, "item");
			if (Contains(item))
				return;
			Add(item);
		}
		#endregion
		#region collection hookers
		/// <summary>
		/// The ArgumentNullException catch must stay first because that type derives from
		/// ArgumentException; otherwise a null key would be reported as a duplicate. In list mode
		/// the duplicate check scans the items already held, and keyCount is raised only after it
		/// passes.
		/// </summary>
		private void AddKey(TKey key, TItem item) {
			try {
				if (dict != null) {
					dict.Add(key, item);
					return;
				}
				if (keyCount == threshold) {
					CreateDictionary();
					dict.Add(key, item);
					return;
				}
			} catch (ArgumentNullException) {
				throw;
			} catch (ArgumentException) {
				throw new ArgumentException("An item with key '" + (key == null ? "" : key.ToString()) + "' already exists in the set");
			}
			if (Contains(key)) {
				throw new ArgumentException("An item with key '" + (key == null ? "" : key.ToString()) + "' already exists in the set");
			}
			keyCount++;
		}
		protected override void ClearItems() {
			base.ClearItems();
			if (dict != null) {
				dict.Clear();
			}
			keyCount = 0;
		}
		/// <summary>
		/// Re-registers an item whose key has changed, moving it from oldKey to the key it now
		/// gives. Only the dictionary needs this, because list mode reads keys from the items on
		/// every scan.
		/// </summary>
		public virtual void ReloadItemKey(TKey oldKey) {
			if (dict != null) {
				TItem item = this[oldKey];
				RemoveKey(oldKey);
				AddKey(GetKeyForItem(item), item);
			}
		}
		#endregion

		#region collection methods
		public bool Contains(TKey key) {
			Preconditions.NotNull(key, "key");
			if (dict != null) {
				return dict.ContainsKey(key);
			} else {
				if (key != null) {
					foreach (TItem item in Items) {
						if (comparer.Equals(GetKeyForItem(item), key)) {
							return true;
						}
					}
				}
				return false;
			}
		}
		public override bool Contains(TItem item) {
			return this.Contains(GetKeyForItem(item));
		}

		/// <summary>
		/// Items whose key is null are left out of the dictionary.
		/// </summary>
		private void CreateDictionary() {
			dict = new Dictionary<TKey, TItem>(comparer);
			TKey key;
			foreach (TItem item in Items) {
				key = GetKeyForItem(item);
				if (key != null) {
					dict.Add(key, item);
				}
			}
		}

		/// <summary>
		/// With MayClearAllAtOnce the slot is overwritten directly and only a dictionary is
		/// patched. Otherwise the replacement is a removal plus an insertion, so the hooks handle
		/// the keys.
		/// </summary>
		protected override void SetItem(int index, TItem item) {
			if (MayClearAllAtOnce) {
				if (dict != null) {
					// The new key is added before the old one goes, so a duplicate leaves the set as it was.
					TKey oldKey = GetKeyForItem(items[index]);
					TKey newKey = GetKeyForItem(item);
					if (comparer.Equals(oldKey, newKey)) {
						dict[newKey] = item;
					} else {
						AddKey(newKey, item);
						dict.Remove(oldKey);
					}
				}
				items[index] = item;
			} else {
				RemoveItem(index);
				InsertItem(index, item);
			}
		}
		// this system of non-transactionality uses exceptions to indicate errors in the event hook
		protected override void OnItemInserting(int index, TItem item) {
			TKey key = GetKeyForItem(item);
			Preconditions.NotNull(key, "key");
			AddKey(key, item);
			base.OnItemInserting(index, item);
		}
		/// <summary>
		/// The finally block lets the base rollback run even if removing the key throws.
		/// </summary>
		protected override void OnRollbackItemInserted(int index, TItem item) {
			try {
				TKey key = GetKeyForItem(item);
				if (key != null) {
					if (Contains(key)) {
						RemoveKey(key);
					}
				}
			} finally {
				base.OnRollbackItemInserted(index, item);
			}
		}
		public override bool Remove(TItem item) {
			return Remove(GetKeyForItem(item));
		}
		
		/// <summary>
		/// In dictionary mode the stored item is found by key and removed through the base Remove.
		/// In list mode the first item whose key matches is removed at its index.
		/// </summary>
		public bool Remove(TKey key) {
			Preconditions.NotNull(key, "key");
			if (dict != null) {
				if (dict.ContainsKey(key)) {
					return base.Remove(dict[key]);
				} else return false;
			} else {
				if (key != null) {
					for (int i = 0; i < Items.Count; ++i) {
						if (comparer.Equals(GetKeyForItem(Items[i]), key)) {
							base.RemoveItem(i);
							return true;
						}
					}
				}
				return false;
			}
		}
		protected override void OnItemRemoved(int index, TItem item) {
			try {
				TKey key = GetKeyForItem(item);
				Preconditions.NotNull(key, "key");
				RemoveKey(key);
			} finally {
				base.OnItemRemoved(index, item);
			}
		}
		protected override void OnRollbackItemRemoved(int index, TItem item) {
			try {
				TKey key = GetKeyForItem(item);
				if (key != null) {
					AddKey(key, item);
				}
			} finally {
				base.OnRollbackItemRemoved(index, item);
			}
		}
		/// <summary>
		/// List mode changes only the count, because keys are read from the items themselves.
		/// </summary>
		private void RemoveKey(TKey key) {
			if (dict != null) {
				dict.Remove(key);
			} else {
				keyCount--;
			}
		}
		protected IEqualityComparer<TKey> Comparer {
			get { return comparer; }
		}
		protected IDictionary<TKey, TItem> Dictionary {
			get { return dict; }
		}

		/// <summary>
		/// Always a linear scan, even when a dictionary exists; returns -1 when no item matches.
		/// </summary>
		public int IndexOfKey(TKey key) {
			for (int i = 0; i < items.Count; ++i) {
				if (comparer.Equals(GetKeyForItem(items[i]), key)) {
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// A key missing from the dictionary falls through to the same KeyNotFoundException as in
		/// list mode.
		/// </summary>
		public virtual TItem this[TKey key] {
			get {
				Preconditions.NotNull(key, "key");
				TItem item = default(TItem);
				if (dict != null) {
					try {
						item = dict[key];
						return item;
					} catch (KeyNotFoundException) {}
				} else {
					int index = IndexOfKey(key);
					if (index >= 0) {
						item = items[index];
						return item;
					}
				}
				throw new KeyNotFoundException("Item with key '" + key.ToString() + "' is not found");
			}
		}
		/// <summary>
		/// Пытается получить элемент по ключу, параметры указываются по аналогии со словарем
		/// </summary>
		public bool TryGet(TKey key, out TItem value) {
			// Unlike the indexer, there is no null check: a null key throws from
			// Dictionary.TryGetValue in dictionary mode and is compared like any other key in list
			// mode.
			if (dict != null) {
				return dict.TryGetValue(key, out value);
			} else {
				foreach (TItem item in Items) {
					if (comparer.Equals(GetKeyForItem(item), key)) {
						value = item;
						return true;
					}
				}
			}
			value = default(TItem);
			return false;
		}
		/// <summary>
		/// Если элемент по ключу найдется, вернет его в другом случае создаст при помощи указанного
		/// метода создания и добавит в кол-кию перед возвратом
		/// </summary>
		public TItem GetOrAdd(TKey key, Func<TItem> create) {
			TItem item;
			// The created item is added under its own key; if that differs from key, the next call
			// with key creates another item.
			if (!TryGet(key, out item)) {
				item = create();
				Add(item);
			}
			return item;
		}
		/// <summary>
		/// Возвращает копию коллекции без указанных элементов
		/// </summary>
		/// <param name="keysOfItemsToExclude">Ключи элементов, которые надо исключить из копии коллекции</param>
		public KeyedSet<TKey, TItem> Exclude(params TKey[] keysOfItemsToExclude) {
			// Keys that are absent are skipped, because Remove then returns false.
			KeyedSet<TKey, TItem> cloneWithoutExcluded = (KeyedSet<TKey, TItem>)((ICloneable)this).Clone();
			foreach (TKey keyOfItemToExclude in keysOfItemsToExclude) {
				cloneWithoutExcluded.Remove(keyOfItemToExclude);
			}
			return cloneWithoutExcluded;
		}

		#endregion
	}
}
