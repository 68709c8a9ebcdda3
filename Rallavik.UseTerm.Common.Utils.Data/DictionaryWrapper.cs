/*
 * Wraps a Dictionary in a generic and non-generic dictionary that can be frozen. When a
 * ReaderWriterLock is present in lck, reads take the reader lock and writes take the writer lock.
 * Each public writing path checks the read-only flag, takes the writer lock, and then hands off to
 * SynchronizedAdd or SynchronizedRemove. Those two touch inner without locking and raise
 * SynchronizeChange for any subscribers. Reads skip the lock once the wrapper is read-only,
 * because every mutator then throws. With a lock, enumerators, Keys and Values come from a copy
 * taken under the reader lock, so callers iterate a snapshot.
 */
using System;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Rallavik.UseTerm.Common.Utils.Data
{
   /// <summary>
   /// Only inner is serialized. The lock, the read-only flag and the event subscribers are marked
   /// NonSerialized, so a deserialized instance is writable, has no lock and has no subscribers.
   /// </summary>
   [Serializable]
   public class DictionaryWrapper<TKey, TValue> :
      IDictionary<TKey, TValue>, IDictionary, ISynchronizableObject
   {
      /// <summary>
      /// Freezes the wrapper: from here on every writing member throws
      /// CollectionIsReadOnlyException and reads stop taking the lock. Subscribers get one
      /// notification naming ReadOnly. Nothing in this class sets the flag back to false.
      /// </summary>
      public void SetReadOnly()
      {
         readOnly = true;

         if (synchronizeChange != null)
         {
            synchronizeChange(this, new NotifyChangedEventArgs(new ChangeInfo("ReadOnly", true, readOnly)));
         }
      }

      /// <summary>
      /// True only when nobody listens to SynchronizeChange. Clear and the indexer setter use it to
      /// choose between a bulk operation on inner and per-item removes and adds that raise one
      /// event each. A subclass can override it to force the per-item path.
      /// </summary>
      protected virtual bool MayClearAllAtOnce
      {
         get
         {
            return synchronizeChange == null;
         }
      }

      /// <summary>
      /// The backing store. The constructors fill it with a new Dictionary, so the wrapper does not
      /// share a dictionary passed in by the caller.
      /// </summary>
      protected IDictionary<TKey, TValue> inner;
      /// <summary>
      /// Optional lock; while it is null, every member works on inner without locking. The
      /// Synchronized* members never take it themselves; the public wrappers around them do.
      /// </summary>
      [NonSerialized]
      protected ReaderWriterLock lck;
      [NonSerialized]
      private bool readOnly = false;


      #region Wrapped Methods

      /// <summary>
      /// Exposes the lock so outside code can hold it across several calls, for example around
      /// SynchronizedTryGetValue followed by SynchronizedAdd.
      /// </summary>
      public ReaderWriterLock InternalLock
      {
         get
         {
            return lck;
         }
      }

      [field: NonSerialized]
      private event NotifyChangedEventHandler synchronizeChange;

      /// <summary>
      /// Explicit implementation over the private event field, so subscribing requires a cast to
      /// ISynchronizableObject.
      /// </summary>
      event NotifyChangedEventHandler ISynchronizableObject.SynchronizeChange
      {
         add { synchronizeChange += value; }
         remove { synchronizeChange -= value; }
      }

      #region IEnumerable Members

      IEnumerator IEnumerable.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      #endregion

      #region ICollection Members
      void ICollection.CopyTo(Array array, int index)
      {
         // The read-only check comes first because a frozen dictionary can no longer change, so
         // reading without the lock gives a consistent result.
         if (this.readOnly || this.lck == null)
         {
            (this.inner as ICollection).CopyTo(array, index);
         }
         else
         {
            // The finally block releases the reader lock even if CopyTo throws, for example when
            // the target array is too small.
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);
               (this.inner as ICollection).CopyTo(array, index);
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      public virtual Int32 Count
      {
         get
         {
            if (this.readOnly || this.lck == null)
            {
               return inner.Count;
            }
            else
            {
               try
               {
                  lck.AcquireReaderLock(Timeout.Infinite);
                  return inner.Count;
               }
               finally
               {
                  lck.ReleaseReaderLock();
               }
            }
         }
      }

      /// <summary>
      /// Reports true whenever a lock is attached, whatever the read-only state.
      /// </summary>
      public Boolean IsSynchronized
      {
         get
         {
            return this.lck != null;
         }
      }

      public Object SyncRoot
      {
         // This is the inner Dictionary's SyncRoot object, separate from lck; locking on it does
         // not block the wrapper's own members.
         get { return (this.inner as ICollection).SyncRoot; }
      }

      #endregion

      #region IDictionary Members
      /// <summary>
      /// The casts throw InvalidCastException for keys or values of other types. They run after the
      /// writer lock is taken, so the finally block still releases it.
      /// </summary>
      void IDictionary.Add(Object key, Object value)
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();

         try
         {
            if (this.lck != null)
            {
               lck.AcquireWriterLock(Timeout.Infinite);
            }

            this.SynchronizedAdd((TKey)key, (TValue)value);
         }
         finally
         {
            if (this.lck != null)
            {
               lck.ReleaseWriterLock();
            }
         }
      }

      public void Clear()
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();
         try
         {
            if (this.lck != null)
            {
               lck.AcquireWriterLock(Timeout.Infinite);
            }

            // With subscribers, entries are removed one at a time so that each one raises
            // ItemRemoved.
            if (this.MayClearAllAtOnce)
            {
               inner.Clear();
            }
            else
            {
               while (this.inner.Count > 0)
               {
                  // A fresh enumerator is taken on each pass because removing an entry invalidates
                  // any enumerator over inner. The first entry always exists because Count > 0.
                  // For example, three entries give three passes and three events.
                  IEnumerator<KeyValuePair<TKey, TValue>> en = this.inner.GetEnumerator();
                  en.MoveNext();
                  this.SynchronizedRemove(en.Current.Key);
               }
            }
         }
         finally
         {
            if (this.lck != null)
            {
               lck.ReleaseWriterLock();
            }
         }
      }

      Boolean IDictionary.Contains(Object key)
      {
         if (this.readOnly || this.lck == null)
         {
            return (this.inner as IDictionary).Contains(key);
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               return (this.inner as IDictionary).Contains(key);
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      /// <summary>
      /// The cast works because GetEnumerator returns a Dictionary enumerator, either over inner or
      /// over a snapshot, and that type implements IDictionaryEnumerator.
      /// </summary>
      IDictionaryEnumerator IDictionary.GetEnumerator()
      {
         return (IDictionaryEnumerator)GetEnumerator();
      }

      /// <summary>
      /// IsFixedSize and IsReadOnly both mirror the read-only flag.
      /// </summary>
      public Boolean IsFixedSize
      {
         get
         {
            return this.readOnly;
         }
      }

      public Boolean IsReadOnly
      {
         get
         {
            return this.readOnly;
         }
      }

      #region ----
      /// <summary>
      /// The cast relies on the public Keys returning a Dictionary key collection, which also
      /// implements the non-generic ICollection; Values below relies on the same.
      /// </summary>
      ICollection IDictionary.Keys
      {
         get
         {
            return (ICollection)this.Keys;
         }
      }
      void IDictionary.Remove(Object key)
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();
         try
         {
            if (this.lck != null)
            {
               lck.AcquireWriterLock(Timeout.Infinite);
            }
            this.SynchronizedRemove((TKey)key);
         }
         finally
         {
            if (this.lck != null)
            {
               lck.ReleaseWriterLock();
            }
         }
      }

      ICollection IDictionary.Values
      {
         get
         {
            return (ICollection)this.Values;
         }
      }

      /// <summary>
      /// Casts and forwards to the generic indexer, so locking, read-only checks and events behave
      /// the same as there.
      /// </summary>
      Object IDictionary.this[Object key]
      {
         get
         {
            return this[(TKey)key];
         }
         set
         {
            this[(TKey)key] = (TValue)value;
         }
      }
      #endregion



      #endregion

      #region IEnumerable<KeyValuePair<TKey,TValue>> Members

      IEnumerator<KeyValuePair<TKey, TValue>> IEnumerable<KeyValuePair<TKey, TValue>>.GetEnumerator()
      {
         return this.GetEnumerator();
      }

      #endregion

      #region ICollection<KeyValuePair<TKey,TValue>> Members

      /// <summary>
      /// Goes through Add, so a duplicate key is reported by SynchronizedAdd's wrapped exception.
      /// </summary>
      void ICollection<KeyValuePair<TKey, TValue>>.Add(KeyValuePair<TKey, TValue> item)
      {
         this.Add(item.Key, item.Value);
      }
      Boolean ICollection<KeyValuePair<TKey, TValue>>.Contains(KeyValuePair<TKey, TValue> item)
      {
         if (this.readOnly || this.lck == null)
         {
            return this.inner.Contains(item);
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               return this.inner.Contains(item);
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
      {
         if (this.readOnly || this.lck == null)
         {
            this.inner.CopyTo(array, arrayIndex);
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               this.inner.CopyTo(array, arrayIndex);
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      /// <summary>
      /// Removes only when the key exists and its stored value equals item.Value under the default
      /// equality comparer. Otherwise the &amp;&amp; chain stops before SynchronizedRemove. With
      /// {1:'a'}, Remove((1,'b')) returns false and leaves the entry, while Remove((1,'a')) removes
      /// it and raises ItemRemoved.
      /// </summary>
      Boolean ICollection<KeyValuePair<TKey, TValue>>.Remove(KeyValuePair<TKey, TValue> item)
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();
         try
         {
            if (this.lck != null)
            {
               lck.AcquireWriterLock(Timeout.Infinite);
            }
            TValue val;
            return this.inner.TryGetValue(item.Key, out val) && EqualityComparer<TValue>.Default.Equals(val, item.Value) && this.SynchronizedRemove(item.Key);
         }
         finally
         {
            if (this.lck != null)
            {
               lck.ReleaseWriterLock();
            }
         }
      }

      #endregion

      #region IDictionary<TKey,TValue> Members

      public void Add(TKey key, TValue value)
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();
         try
         {
            if (this.lck != null)
            {
               lck.AcquireWriterLock(Timeout.Infinite);
            }

            this.SynchronizedAdd(key, value);
         }
         finally
         {
            if (this.lck != null)
            {
               lck.ReleaseWriterLock();
            }
         }
      }
      /// <summary>
      /// Expects the caller to hold the writer lock when one exists. inner.Add throws
      /// ArgumentException for a duplicate key and ArgumentNullException for a null key. Both are
      /// wrapped in a plain Exception whose message names the key and value; key 7 with value x
      /// gives "Key is 7 for x". The event fires only after a successful add, and an
      /// ArgumentException thrown by a subscriber is wrapped the same way while the item stays in
      /// inner.
      /// </summary>
      public virtual void SynchronizedAdd(TKey key, TValue value)
      {
         try
         {
            this.inner.Add(key, value);

            if (this.synchronizeChange != null)
            {
               this.synchronizeChange(this, new NotifyChangedEventArgs(new ChangeInfo(value, ChangeKind.ItemAdded)));
            }
         }
         catch (ArgumentException e)
         {
            // A null key or value appears as '' in the message.
            string valueText = value == null ? "''" : value.ToString();
            throw new Exception("Key is " + (key == null ? "''" : key.ToString()) + " for " + valueText, e);
         }
      }

      public Boolean ContainsKey(TKey key)
      {
         if (this.readOnly || this.lck == null)
         {
            return this.inner.ContainsKey(key);
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               return this.inner.ContainsKey(key);
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      ICollection<TKey> IDictionary<TKey, TValue>.Keys
      {
         get
         {
            return this.Keys;
         }
      }

      public Boolean Remove(TKey key)
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();
         try
         {
            if (this.lck != null)
            {
               lck.AcquireWriterLock(Timeout.Infinite);
            }

            return this.SynchronizedRemove(key);
         }
         finally
         {
            if (this.lck != null)
            {
               lck.ReleaseWriterLock();
            }
         }
      }
      /// <summary>
      /// Without subscribers this is a plain remove. With subscribers the value is fetched first so
      /// the ItemRemoved event can carry it. The event fires while the entry is still in inner, and
      /// a missing key returns false with no event.
      /// </summary>
      public virtual Boolean SynchronizedRemove(TKey key)
      {
         if (this.synchronizeChange != null)
         {
            TValue val;
            if (this.inner.TryGetValue(key, out val))
            {
               this.synchronizeChange(this, new NotifyChangedEventArgs(new ChangeInfo(val, ChangeKind.ItemRemoved)));

               return this.inner.Remove(key);
            }
            else
            {
               return false;
            }
         }
         else
         {
            return this.inner.Remove(key);
         }
      }

      /// <summary>
      /// Reads inner with no lock and no read-only check; intended for code that already holds
      /// InternalLock.
      /// </summary>
      public Boolean SynchronizedTryGetValue(TKey key, out TValue value)
      {
         return this.inner.TryGetValue(key, out value);
      }
      /// <summary>
      /// The indexer getter goes through this virtual method, so an override also changes indexer
      /// reads.
      /// </summary>
      public virtual Boolean TryGetValue(TKey key, out TValue value)
      {
         if (this.readOnly || this.lck == null)
         {
            return this.inner.TryGetValue(key, out value);
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               return this.inner.TryGetValue(key, out value);
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      ICollection<TValue> IDictionary<TKey, TValue>.Values
      {
         get
         {
            return this.Values;
         }
      }

      public virtual TValue this[TKey key]
      {
         get
         {
            TValue val;

            // A missing key throws KeyNotFoundException naming the key, for example "Item with key
            // '42' is not found".
            if (!this.TryGetValue(key, out val))
               throw new KeyNotFoundException("Item with key '" + key.ToString() + "' is not found");

            return val;
         }
         set
         {
            if (readOnly)
               throw new CollectionIsReadOnlyException();
            try
            {
               if (this.lck != null)
               {
                  lck.AcquireWriterLock(Timeout.Infinite);
               }

               // With subscribers, an overwrite becomes a remove followed by an add. Listeners see
               // ItemRemoved for the old value, if there was one, and then ItemAdded for the new
               // value; a new key gives only ItemAdded.
               if (this.MayClearAllAtOnce)
               {
                  this.inner[key] = value;
               }
               else
               {
                  this.SynchronizedRemove(key);
                  this.SynchronizedAdd(key, value);
               }

               this.inner[key] = value;
            }
            finally
            {
               if (this.lck != null)
               {
                  lck.ReleaseWriterLock();
               }
            }
         }
      }

      /// <summary>
      /// With a lock, the enumerator walks a copy made under the reader lock. The lock is released
      /// before the caller iterates, and later writes do not show up. Without a lock, or once
      /// read-only, the live enumerator of inner is returned.
      /// </summary>
      public virtual IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
      {
         if (this.readOnly || this.lck == null)
         {
            return this.inner.GetEnumerator();
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               return new Dictionary<TKey, TValue>(this.inner).GetEnumerator();
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }

      #region Дополнительные действия

      /// <summary>
      /// Calls predicate for each entry until it returns false, holding the reader lock for the
      /// whole walk when one applies. The predicate must not modify this dictionary: the walk runs
      /// over inner itself, and a Dictionary enumerator throws InvalidOperationException after a
      /// change.
      /// </summary>
      public void ForEach(Func<KeyValuePair<TKey, TValue>, Boolean> predicate)
      {
         try
         {
            if (!this.readOnly && this.lck != null)
            {
               lck.AcquireReaderLock(Timeout.Infinite);
            }

            foreach (KeyValuePair<TKey, TValue> val in this.inner)
            {
               if (!predicate(val))
                  return;
            }
         }
         finally
         {
            if (!this.readOnly && this.lck != null)
            {
               lck.ReleaseReaderLock();
            }
         }
      }
      /// <summary>
      /// Stops at the first match in enumeration order. With no match it returns false, and
      /// foundItem is a default pair.
      /// </summary>
      public Boolean TryFind(Func<KeyValuePair<TKey, TValue>, Boolean> predicate, out KeyValuePair<TKey, TValue> foundItem)
      {
         Boolean found = false;
         KeyValuePair<TKey, TValue> item = new KeyValuePair<TKey, TValue>();

         this.ForEach(
            (pair) =>
            {
               if (predicate(pair))
               {
                  found = true;
                  item = pair;
                  return false;
               }

               return true;
            }
         );

         foundItem = item;

         return found;
      }
      /// <summary>
      /// Collects every match into a new list. The pairs are struct copies, so later adds or
      /// removes on the dictionary do not change the list.
      /// </summary>
      public List<KeyValuePair<TKey, TValue>> Select(Func<KeyValuePair<TKey, TValue>, Boolean> predicate)
      {
         List<KeyValuePair<TKey, TValue>> ret = new List<KeyValuePair<TKey, TValue>>();

         this.ForEach(
            (pair) =>
            {
               if (predicate(pair))
               {
                  ret.Add(pair);
               }

               return true;
            }
         );

         return ret;
      }

      #endregion

      /// <summary>
      /// Under a lock this returns the keys of a fresh copy, which is a snapshot. Otherwise it is
      /// inner's live key collection, which reflects later changes.
      /// </summary>
      public ICollection<TKey> Keys
      {
         get
         {
            if (this.readOnly || this.lck == null)
            {
               return this.inner.Keys;
            }
            else
            {
               try
               {
                  lck.AcquireReaderLock(Timeout.Infinite);

                  return new Dictionary<TKey, TValue>(this.inner).Keys;
               }
               finally
               {
                  lck.ReleaseReaderLock();
               }
            }
         }
      }

      /// <summary>
      /// Same snapshot-or-live rule as Keys, applied to the values.
      /// </summary>
      public ICollection<TValue> Values
      {
         get
         {
            if (this.readOnly || this.lck == null)
            {
               return this.inner.Values;
            }
            else
            {
               try
               {
                  lck.AcquireReaderLock(Timeout.Infinite);

                  return new Dictionary<TKey, TValue>(this.inner).Values;
               }
               finally
               {
                  lck.ReleaseReaderLock();
               }
            }
         }
      }

      /// <summary>
      /// Get-or-add. If key is missing, value is added; if key is present, value is overwritten
      /// with the stored one, so afterwards the caller's variable holds what the dictionary holds.
      /// For example, with {'a':1}, passing key 'a' and value 2 leaves the dictionary unchanged and
      /// sets value to 1.
      /// </summary>
      public void AddValueOrReplaceWithExisting(TKey key, ref TValue value)
      {
         if (readOnly)
            throw new CollectionIsReadOnlyException();

         TValue existing;
         if (this.lck == null)
         {
            if (!this.inner.TryGetValue(key, out existing))
            {
               this.SynchronizedAdd(key, value);
            }
            else
            {
               value = existing;
            }
         }
         else
         {
            try
            {
               lck.AcquireReaderLock(Timeout.Infinite);

               if (!this.inner.TryGetValue(key, out existing))
               {
                  // Если не нашли - захватываем писателя и еще раз проверяем.
                  LockCookie lc = lck.UpgradeToWriterLock(Timeout.Infinite);

                  try
                  {
                     // Checked again because UpgradeToWriterLock can let another writer in before
                     // this thread gets the lock, and that writer may have added the key.
                     if (!this.inner.TryGetValue(key, out existing))
                     {
                        this.SynchronizedAdd(key, value);
                     }
                     else
                     {
                        value = existing;
                     }
                  }
                  finally
                  {
                     // Downgrading returns this thread to the reader lock it held before the
                     // upgrade, which the outer finally block then releases.
                     lck.DowngradeFromWriterLock(ref lc);
                  }
               }
               else
               {
                  value = existing;
               }
            }
            finally
            {
               lck.ReleaseReaderLock();
            }
         }
      }
      #endregion

      #endregion

      /// <summary>
      /// Creates an empty Dictionary with capacity 0 and the default comparer.
      /// </summary>
      public DictionaryWrapper()
         : this(0, null)
      {
      }
      public DictionaryWrapper(IDictionary<TKey, TValue> dictionary)
         : this(dictionary, null)
      {
      }
      public DictionaryWrapper(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
         : this(dictionary, 0, comparer)
      {
      }
      public DictionaryWrapper(Int32 capacity)
         : this(capacity, null)
      {
      }
      public DictionaryWrapper(IEqualityComparer<TKey> comparer)
         : this(0, comparer)
      {
      }
      public DictionaryWrapper(Int32 capacity, IEqualityComparer<TKey> comparer)
         : this(null, capacity, comparer)
      {
      }
      /// <summary>
      /// When a dictionary is given, its entries are copied into a new Dictionary and capacity is
      /// ignored. A null comparer means the default comparer for TKey. Source keys that collide
      /// under the given comparer make the Dictionary constructor throw ArgumentException.
      /// </summary>
      protected DictionaryWrapper(IDictionary<TKey, TValue> dictionary, Int32 capacity, IEqualityComparer<TKey> comparer)
      {
         this.inner = dictionary == null ? new Dictionary<TKey, TValue>(capacity, comparer) : new Dictionary<TKey, TValue>(dictionary, comparer);
      }
   }
}
