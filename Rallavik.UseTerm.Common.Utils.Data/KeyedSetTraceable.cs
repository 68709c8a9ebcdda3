/*
 * Keeps a keyed set that records its own additions and removals as change entries. Each insert or
 * removal made outside initialization goes through OnChange. OnChange raises ObjectChanged with
 * the change exposed as the current change, creates the change set on the first change (raising
 * ObjectDirtied) and stores the entry. Load, LoadWith, CloneTo and the IInitializable members set
 * the initializing flag, so filling the set records nothing. ResetChanges drops the record, and
 * the query members read it back or ask the items.
 */
using System;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
    public abstract class KeyedSetTraceable<TKey, TItem> : KeyedSet<TKey, TItem>, IChangeTraceable, IInitializable, INotifyChanged
    {
        public event NotifyChangedEventHandler ObjectChanged;

        /// <summary>
        /// Raised only when the change set is created, so once per dirty period; after ResetChanges
        /// the next change raises it again.
        /// </summary>
        public event EventHandler ObjectDirtied;

        /// <summary>
        /// While true, inserts and removals are neither raised through ObjectChanged nor recorded.
        /// </summary>
        protected bool initializing;

        #region * Construct *
        protected KeyedSetTraceable() { }

        protected KeyedSetTraceable(IEqualityComparer<TKey> comparer)
            : base(comparer, 0)
        { }

        protected KeyedSetTraceable(IEqualityComparer<TKey> comparer, int dictionaryCreationThreshold)
            : base(comparer, dictionaryCreationThreshold)
        { }
        #endregion

        #region * Change traceable *

        public static ChangeInfoSet GetChanges(IChangeTraceable collection)
        {
            Preconditions.NotNull(collection, "collection");
            return collection.GetChanges();
        }

        /// <summary>
        /// Null while the set is clean; created by SetDirty and dropped by ResetChanges.
        /// </summary>
        protected ChangeInfoSet changeInfoSet;

        public bool IsDirty
        { get { return changeInfoSet != null; } }

        public virtual bool IsAnyItemDirty
        {
            get
            {
                // Scans in order: the first item that is not change-traceable ends the scan with
                // false, even if a later item is dirty, and the first dirty item gives true.
                foreach (var item in this)
                {
                    var changeTraceable = item as IChangeTraceable;
                    if (changeTraceable == null)
                        return false;
                    if (changeTraceable.IsDirty)
                        return true;
                }
                return false;
            }
        }

        public bool IsDirtyDeep()
        {
            if (changeInfoSet != null)
                return true;

            // Same order rule as IsAnyItemDirty, but asks each item for its deep state, so
            // dirtiness nested inside an item counts.
            foreach (var item in this)
            {
                var changeTraceable = item as IChangeTraceable;
                if (changeTraceable == null)
                    return false;
                if (changeTraceable.IsDirtyDeep())
                    return true;
            }
            return false;
        }

        public IEnumerable<TItem> GetAllItems()
        {
            foreach (var item in this)
            {
                yield return item;
            }

            // Removed items come after the current ones, and none are yielded when no change set
            // exists.
            if (changeInfoSet != null)
                foreach (var removedItem in changeInfoSet.GetRemovedItems<TItem>())
                {
                    yield return removedItem;
                }
        }

        public IEnumerable<TItem> GetAddedItems()
        {
            if (IsDirty)
                foreach (var addedItem in changeInfoSet.GetAddedItems<TItem>())
                {
                    yield return addedItem;
                }
        }

        public IEnumerable<TItem> GetRemovedItems()
        {
            if (IsDirty)
                foreach (var removedItem in changeInfoSet.GetRemovedItems<TItem>())
                {
                    yield return removedItem;
                }
        }

        public IEnumerable<TItem> GetDirtyItems()
        {
            // The test is on the declared item type, not on each item: for a TItem that does not
            // implement IChangeTraceable nothing is yielded, even if the runtime objects do.
            if (typeof(IChangeTraceable).IsAssignableFrom(typeof(TItem)))
                foreach (var item in this)
                {
                    if (((IChangeTraceable)item).IsDirty)
                        yield return item;
                }
        }

        public IEnumerable<TItem> GetDirtyDeepItems()
        {
            if (typeof(IChangeTraceable).IsAssignableFrom(typeof(TItem)))
                foreach (var item in this)
                {
                    if (((IChangeTraceable)item).IsDirtyDeep())
                        yield return item;
                }
        }

        ChangeInfo INotifyChanged.CurrentChange
        { get { return currentChange; } }

        protected void SetDirty()
        {
            if (changeInfoSet == null)
            {
                changeInfoSet = new ChangeInfoSet();

                if (ObjectDirtied != null)
                    ObjectDirtied(this, EventArgs.Empty);
            }
        }

        void IChangeTraceable.ResetChanges()
        {
            // Dropping the set makes IsDirty false and lets ObjectDirtied fire again on the next
            // change; the items' own records are untouched.
            changeInfoSet = null;
        }

        bool IInitializable.Initializing
        {
            get { return initializing; }
        }

        public IDisposable NewInitializationScope()
        {
            return new InitializationScope(this);
        }

        void IInitializable.BeginInitialize()
        {
            initializing = true;
        }

        void IInitializable.EndInitialize()
        {
            initializing = false;
        }

        protected override bool MayClearAllAtOnce
        {
            // True only while initializing, when removals go unrecorded anyway, and only if the
            // base also allows it.
            get { return initializing && base.MayClearAllAtOnce; }
        }

        /// <summary>
        /// Adds an item without recording it as a change; the flag is restored in finally even if
        /// Add throws, so a surrounding initialization scope goes on.
        /// </summary>
        public void Load(TItem item)
        {
            Preconditions.NotNull(item, "item");

            bool wasInitializing = initializing;
            try
            {
                initializing = true;
                this.Add(item);
            }
            finally
            {
                initializing = wasInitializing;
            }
        }

        public void LoadWith(IEnumerable<TItem> from)
        {
            Preconditions.NotNull(from, "from");
            // Loading must start from an empty, clean set.
            Preconditions.Ensure(Count == 0, "Count == 0");
            Preconditions.Ensure(!IsDirty, "!IsDirty");

            bool wasInitializing = initializing;
            try
            {
                initializing = true;
                foreach (var item in from)
                {
                    this.Add(item);
                }
            }
            finally
            {
                initializing = wasInitializing;
            }
        }

        public virtual void LoadWith(System.Collections.IEnumerable from)
        {
            Preconditions.NotNull(from, "from");
            Preconditions.Ensure(Count == 0, "Count == 0");
            Preconditions.Ensure(!IsDirty, "!IsDirty");

            bool wasInitializing = initializing;
            try
            {
                initializing = true;
                // Each element is cast to TItem; an element of another type throws
                // InvalidCastException, and the items added before it stay in the set.
                foreach (TItem item in from)
                {
                    this.Add(item);
                }
            }
            finally
            {
                initializing = wasInitializing;
            }
        }

        protected override void SetItem(int index, TItem item)
        {
            // A replacement becomes a removal then an insertion, so it yields two change entries,
            // or one if the old item's addition since the last reset is cancelled by the removal.
            RemoveItem(index);
            InsertItem(index, item);
        }

        protected override void OnItemInserted(int index, TItem item)
        {
            if (!initializing)
                OnChange(new ChangeInfo(item, ChangeKind.ItemAdded));
        }

        protected override void OnItemRemoved(int index, TItem item)
        {
            if (!initializing)
                OnChange(new ChangeInfo(item, ChangeKind.ItemRemoved));
            base.OnItemRemoved(index, item);
        }

        #region Guts
        ChangeInfo currentChange;

        protected virtual void OnChange(ChangeInfo occuredChangeInfo)
        {
            // The change is visible through INotifyChanged.CurrentChange only while handlers run;
            // finally clears it even if a handler throws, though then nothing is recorded.
            currentChange = occuredChangeInfo;
            try
            {
                if (ObjectChanged != null)
                    ObjectChanged(this, new NotifyChangedEventArgs(occuredChangeInfo));
            }
            finally
            {
                currentChange = ChangeInfo.Empty;
            }

            SetDirty();
            // A removal cancels an earlier addition of the same item, compared with ==. For
            // example, adding X then removing X leaves an empty change set, and IsDirty stays true
            // because the set object still exists. The method returns right after the removal, so
            // the loop goes no further over the changed set.
            if (occuredChangeInfo.Kind == ChangeKind.ItemRemoved)
            {
                foreach (var change in changeInfoSet)
                {
                    if (change.Kind == ChangeKind.ItemAdded && change.ValueOrItem == occuredChangeInfo.ValueOrItem)
                    {
                        changeInfoSet.Remove(change);
                        return;
                    }
                }
            }
            changeInfoSet.Add(occuredChangeInfo);
        }

        public bool IsPropertyChanged(string propertyName)
        {
            // Only the count and indexer names map to the set's dirty state; any other name gives
            // false.
            if (propertyName == "Count" || propertyName == "Item[]")
                return IsDirty;
            return false;
        }

        ChangeInfoSet IChangeTraceable.GetChanges()
        {
            // Null when the set is clean, so the static GetChanges returns null for such a set.
            return changeInfoSet;
        }
        #endregion

        public override void CloneTo(object cloneToSet)
        {
            Preconditions.NotNull(cloneToSet, "otherSet");
            // Throws InvalidCastException when the target is not a KeyedSetTraceable with the same
            // type arguments.
            KeyedSetTraceable<TKey, TItem> other = (KeyedSetTraceable<TKey, TItem>)cloneToSet;
            try
            {
                ((IInitializable)other).BeginInitialize();
                // The target is initializing here, so inserts or removals that base.CloneTo makes
                // on it are not recorded as changes.
                base.CloneTo(other);
                // The clone gets a change set of its own when this set has changes, and none
                // otherwise.
                if (changeInfoSet != null)
                    this.changeInfoSet.CloneTo(other.changeInfoSet = other.changeInfoSet ?? new ChangeInfoSet());
                else
                    other.changeInfoSet = null;
            }
            finally
            {
                ((IInitializable)other).EndInitialize();
            }
            // After EndInitialize the clone takes this set's initializing flag and current change
            // as they are.
            other.initializing = initializing;
            other.currentChange = currentChange;
        }
        #endregion
    }
}
