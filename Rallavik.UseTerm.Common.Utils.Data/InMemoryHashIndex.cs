/*
 * Maps each item to a key computed by the accessor and stores one item directly as the dictionary
 * value, switching to a List<TItem> once a second item shares that key. The dictionary is built
 * lazily by EnsureIndexed, which fills it from the optional owner list, and Purge discards it so
 * the next access rebuilds it. While a dictionary exists, the owner list's ItemAdded and
 * ItemRemoved notifications keep it in step. With threadSafe set, reads hold the reader lock and
 * writes hold the writer lock of one ReaderWriterLock.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Rallavik.UseTerm.Framework.DesignByContract;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;
using System.Threading;

namespace Rallavik.UseTerm.Common.Utils.Data {
  public class InMemoryHashIndex<TKey, TItem> {
    private IList<TItem> ownerList;
    /// <summary>
    /// Each value is either a single TItem or a list of items sharing the key; a list can shrink to
    /// one item after removals and is dropped when it empties. Null means the index has not been
    /// built yet.
    /// </summary>
    private Dictionary<TKey, object> index;
    private Func<TItem, TKey> accessor;
    private IEqualityComparer<TKey> keyComparer;
    private bool threadSafe;
    private ReaderWriterLock lck = new ReaderWriterLock();
    public bool ThreadSafe {
      get {
        return threadSafe;
      }
    }

    /// <summary>
    /// Yields default(TItem) for a missing key, so a missing key cannot be told apart from a stored
    /// default item.
    /// </summary>
    public TItem this[TKey key] {
      get {
        TItem item;
        TryGetItem(key, out item);
        return item;
      }
    }

    public bool TryGetItem(TKey key, out TItem item) {
      // Called before the reader lock is taken because it may take the writer lock itself.
      var currdict = EnsureIndexed();
      try {
        if (threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
        object o;
        if (currdict.TryGetValue(key, out o)) {
          // For a key with several items, the first in list order is returned.
          var list = o as IList<TItem>;
          if (list != null) {
            item = list[0];
            return true;
          }
          else {
            item = (TItem)o;
            return true;
          }
        }
        else {
          item = default(TItem);
          return false;
        }
      }
      finally {
        if (threadSafe) lck.ReleaseReaderLock();
      }
    }

    public int Count {
      get {
        // This counts distinct keys, not items: items A and B sharing a key plus item C give 2.
        var currdict = EnsureIndexed();
        return currdict.Count;
      }
    }

    public bool Contains(TKey key) {
      var currdict = EnsureIndexed();
      try {
        if (threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
        return currdict.ContainsKey(key);
      }
      finally {
        if (threadSafe) lck.ReleaseReaderLock();
      }
    }

    public ICollection<TKey> GetAllKeys() {
      var currdict = EnsureIndexed();
      try {
        if (threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
        // Under thread safety the keys are copied while the lock is held; otherwise the live key
        // collection of the dictionary is handed out.
        if (threadSafe) {
          var result = new List<TKey>();
          result.Fill(currdict.Keys);
          return result;
        }
        else
          return currdict.Keys;
      }
      finally {
        if (threadSafe) lck.ReleaseReaderLock();
      }
    }

    /// <summary>
    /// Shared read-only list returned for every missing key, so callers cannot add to it.
    /// </summary>
    private static ReadOnlyCollection<TItem> emptyList = new List<TItem>(0).AsReadOnly();

    public IList<TItem> FindAll(TKey key) {
      var currdict = EnsureIndexed();
      List<TItem> result = null;
      try {
        if (threadSafe) lck.AcquireReaderLock(Timeout.Infinite);
        object o;
        if (currdict.TryGetValue(key, out o)) {
          // Lists stored here are always the List<TItem> instances created in AddItemToIndex, so
          // this cast succeeds for every multi-item key.
          var list = o as List<TItem>;
          if (list != null) {
            if (threadSafe) {
              result = new List<TItem>();
              result.Fill(list);
            }
            else {
              // The stored list itself is returned, shared with the index.
              result = list;
            }
          }
          else {
            // A single stored item is wrapped in a new list on each call.
            result = new List<TItem>();
            result.Add((TItem)o);
          }
          return result;
        }
        else {
          return emptyList;
        }
      }
      finally {
        if (threadSafe) lck.ReleaseReaderLock();
      }
    }

    public InMemoryHashIndex(Func<TItem, TKey> accessor)
      : this(null, accessor) {
    }

    public InMemoryHashIndex(ISynchronizableObject ownerListNotifiable, Func<TItem, TKey> accessor)
      : this(ownerListNotifiable, accessor, false) {
    }

    public InMemoryHashIndex(ISynchronizableObject ownerListNotifiable, Func<TItem, TKey> accessor, bool threadSafe)
      : this(ownerListNotifiable, accessor, threadSafe, null) {
    }

    /// <summary>
    /// The owner must also implement IList&lt;TItem&gt;, and a null comparer falls back to the
    /// default equality for TKey.
    /// </summary>
    public InMemoryHashIndex(ISynchronizableObject ownerListNotifiable, Func<TItem, TKey> accessor, bool threadSafe, IEqualityComparer<TKey> keyComparer) {
      Preconditions.NotNull(accessor, "accessor");
      if (ownerListNotifiable != null) {
        Preconditions.Ensure(ownerListNotifiable is IList<TItem>, "ownerListNotifiable is IList<TItem>");
        ownerList = (IList<TItem>)ownerListNotifiable;
        ownerListNotifiable.SynchronizeChange += new NotifyChangedEventHandler(ownerList_ObjectChanged);
      }
      this.accessor = accessor;
      this.threadSafe = threadSafe;
      this.keyComparer = keyComparer ?? EqualityComparer<TKey>.Default;
    }

    public void Purge() {
      try {
        if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
        index = null;
      }
      finally {
        if (threadSafe) lck.ReleaseWriterLock();
      }
    }

    /// <summary>
    /// Double-checked build: the field is read without a lock, and only when it is null is the
    /// writer lock taken and the field checked again, so concurrent first callers build one
    /// dictionary. The dictionary is filled in a local and published only when complete, and
    /// callers keep the dictionary they got even if Purge clears the field later.
    /// </summary>
    private Dictionary<TKey, object> EnsureIndexed() {
      var currdict = index;
      if (currdict == null) {
        try {
          if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
          if (index == null) {
            currdict = new Dictionary<TKey, object>(keyComparer);
            if (ownerList != null) {
              AddItemsToIndex(ownerList, currdict, false);
            }
            index = currdict;
          }
          else {
            currdict = index;
          }
        }
        finally {
          if (threadSafe) lck.ReleaseWriterLock();
        }
      }
      return currdict;
    }

    public void Add(TItem item) {
      Add(item, false);
    }
    /// <summary>
    /// With skipIfItemExists set, an item already present under its key is not added a second time.
    /// </summary>
    public void Add(TItem item, bool skipIfItemExists) {
      try {
        if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
        // ReaderWriterLock lets the same thread take the writer lock again, so this nested call
        // inside the held writer lock succeeds and leaves index non-null.
        EnsureIndexed();
        TKey usedKey = default(TKey);
        IList usedList = null;
        AddItemToIndex(item, index, skipIfItemExists, ref usedKey, ref usedList);
      }
      finally {
        if (threadSafe) lck.ReleaseWriterLock();
      }
    }

    public void Add(IEnumerable<TItem> items) {
      Add(items, false);
    }

    public void Add(IEnumerable<TItem> items, bool skipNonUniueItems) {
      try {
        if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
        EnsureIndexed();
        AddItemsToIndex(items, index, skipNonUniueItems);
      }
      finally {
        if (threadSafe) lck.ReleaseWriterLock();
      }
    }
    /// <summary>
    /// The key and list of the last multi-item key are carried across items, so a run of items with
    /// the same key skips the dictionary lookup. For keys K, K, K: the first item is stored
    /// directly, the second turns the value into a list and caches it, and the third is appended
    /// through the cache.
    /// </summary>
    private void AddItemsToIndex(IEnumerable<TItem> items, Dictionary<TKey, object> dict, bool skipNonUniueItems) {
      var usedKey = default(TKey);
      IList usedList = null;
      foreach (var item in items) {
        AddItemToIndex(item, dict, skipNonUniueItems, ref usedKey, ref usedList);
      }
    }
    private void AddItemToIndex(TItem item, Dictionary<TKey, object> dict, bool skipIfItemExists,
                                ref TKey usedKey, ref IList usedList) {
      Preconditions.NotNull(item, "item");
      object o;
      var key = accessor(item);
      // The cache counts only when a list is cached, so the initial default(TKey) never matches by
      // accident.
      if (keyComparer.Equals(key, usedKey) && usedList != null) {
        if (!skipIfItemExists || !usedList.Contains(item)) {
          usedList.Add(item);
        }
        return;
      }
      if (dict.TryGetValue(key, out o)) {
        var list = o as IList;
        // On the second item for a key, the single stored value is replaced by a list holding the
        // old item and then the new one.
        if (list == null) {
          list = new List<TItem>();
          list.Add(o);
          dict[key] = list;
        }
        if (!skipIfItemExists || !list.Contains(item)) {
          list.Add(item);
        }
        usedKey = key;
        usedList = list;
      }
      else {
        // The new key's value is not a list, so the cache is cleared.
        dict[key] = item;
        usedList = null;
      }
    }

    /// <summary>
    /// Uses the same last-key cache as adding; list removal drops the first equal occurrence.
    /// </summary>
    private void RemoveItemFromIndex(TItem item, Dictionary<TKey, object> dict, ref TKey usedKey, ref IList usedList) {
      Preconditions.NotNull(item, "item");
      object o;
      var key = accessor(item);
      if (keyComparer.Equals(key, usedKey) && usedList != null) {
        usedList.Remove(item);
        if (usedList.Count == 0) dict.Remove(key);//prevent storing empty list
        return;
      }
      if (dict.TryGetValue(key, out o)) {
        var list = o as IList;
        if (list != null) {
          list.Remove(item);
          // Emptied lists are removed so Count and Contains reflect only keys that still have
          // items.
          if (list.Count == 0) {
            dict.Remove(key);//prevent storing empty list
          }
          else {
            usedList = list;
            usedKey = key;
          }
        }
        else if (Equals(o, item)) {
          // A key holding one item is dropped only when that item is the one passed.
          dict.Remove(key);
        }
      }
    }

    public void Remove(IEnumerable<TItem> items) {
      try {
        if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
        EnsureIndexed();
        var usedKey = default(TKey);
        IList usedList = null;
        foreach (var item in items) {
          RemoveItemFromIndex(item, index, ref usedKey, ref usedList);
        }
      }
      finally {
        if (threadSafe) lck.ReleaseWriterLock();
      }
    }

    public void Remove(TItem item) {
      try {
        if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
        EnsureIndexed();
        var usedKey = default(TKey);
        IList usedList = null;
        RemoveItemFromIndex(item, index, ref usedKey, ref usedList);
      }
      finally {
        if (threadSafe) lck.ReleaseWriterLock();
      }
    }

    /// <summary>
    /// When the index has not been built, notifications are ignored because the next EnsureIndexed
    /// rebuilds from the owner list. Change kinds other than ItemAdded and ItemRemoved are ignored,
    /// and added items are indexed without a duplicate check.
    /// </summary>
    private void ownerList_ObjectChanged(object sender, NotifyChangedEventArgs e) {
      try {
        if (threadSafe) lck.AcquireWriterLock(Timeout.Infinite);
        if (index != null) {
          var usedKey = default(TKey);
          IList usedList = null;
          if (e.Change.Kind == ChangeKind.ItemAdded) {
            AddItemToIndex((TItem)e.Change.ValueOrItem, index, false, ref usedKey, ref usedList);
          }
          else if (e.Change.Kind == ChangeKind.ItemRemoved) {
            RemoveItemFromIndex((TItem)e.Change.ValueOrItem, index, ref usedKey, ref usedList);
          }
        }
      }
      finally {
        if (threadSafe) lck.ReleaseWriterLock();
      }
    }
  }
}
