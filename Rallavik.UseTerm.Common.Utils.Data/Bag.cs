using System;
using System.Collections;
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	/// <summary>
	/// Список с перехватчиками вставки и удаления элементов; основа BagStack и KeyedSet.
	/// Подписчики SynchronizeChange узнают о каждом добавленном и удалённом элементе.
	/// </summary>
	public class Bag<T> : IList<T>, ICloneable, ISynchronizableObject
	{
		protected List<T> items;
		private bool readOnly;
		private NotifyChangedEventHandler synchronizeChange;

		public Bag() : this(0)
		{}

		public Bag(int capacity)
		{
			items=new List<T>(capacity);
		}

		public Bag(IList<T> list)
		{
			items=new List<T>(list);
		}

		protected List<T> Items
		{
			get { return items; }
		}

		event NotifyChangedEventHandler ISynchronizableObject.SynchronizeChange
		{
			add { synchronizeChange+=value; }
			remove { synchronizeChange-=value; }
		}

		/// <summary>
		/// A bulk clear raises no per-item events, so it is allowed only while nobody listens.
		/// </summary>
		protected virtual bool MayClearAllAtOnce
		{
			get { return synchronizeChange==null; }
		}

		public bool IsReadOnly
		{
			get { return readOnly; }
		}

		public void SetReadOnly()
		{
			readOnly=true;
			OnSynchronizeChange(new ChangeInfo("ReadOnly", true, readOnly));
		}

		public virtual int Count
		{
			get { return items.Count; }
		}

		public virtual T this[int index]
		{
			get { return GetByIndex(index); }
			set
			{
				CheckWritable();
				SetItem(index, value);
			}
		}

		public virtual T GetByIndex(int index)
		{
			return items[index];
		}

		public void Add(T item)
		{
			CheckWritable();
			InsertItem(Count, item);
		}

		public void Fill(IEnumerable<T> from)
		{
			foreach(T item in from)
				Add(item);
		}

		public void Insert(int index, T item)
		{
			CheckWritable();
			InsertItem(index, item);
		}

		public void RemoveAt(int index)
		{
			CheckWritable();
			RemoveItem(index);
		}

		public virtual bool Remove(T item)
		{
			CheckWritable();
			int index=IndexOf(item);
			if(index<0)
				return false;
			RemoveItem(index);
			return true;
		}

		public void Clear()
		{
			CheckWritable();
			ClearItems();
		}

		public virtual bool Contains(T item)
		{
			return items.Contains(item);
		}

		public virtual int IndexOf(T item)
		{
			return items.IndexOf(item);
		}

		public virtual void CopyTo(T[] array, int index)
		{
			items.CopyTo(array, index);
		}

		public virtual IEnumerator<T> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}

		/// <summary>
		/// OnItemInserting runs before the item is in the list; if inserting or OnItemInserted
		/// fails, the item is taken out again and OnRollbackItemInserted runs.
		/// </summary>
		protected virtual void InsertItem(int index, T item)
		{
			OnItemInserting(index, item);
			bool inserted=false;
			try
			{
				items.Insert(index, item);
				inserted=true;
				OnItemInserted(index, item);
			}
			catch
			{
				if(inserted)
					items.RemoveAt(index);
				OnRollbackItemInserted(index, item);
				throw;
			}
			OnSynchronizeChange(new ChangeInfo(item, ChangeKind.ItemAdded));
		}

		/// <summary>
		/// If OnItemRemoved fails, the item is put back and OnRollbackItemRemoved runs.
		/// </summary>
		protected virtual void RemoveItem(int index)
		{
			T item=items[index];
			items.RemoveAt(index);
			try
			{
				OnItemRemoved(index, item);
			}
			catch
			{
				items.Insert(index, item);
				OnRollbackItemRemoved(index, item);
				throw;
			}
			OnSynchronizeChange(new ChangeInfo(item, ChangeKind.ItemRemoved));
		}

		protected virtual void ClearItems()
		{
			if(MayClearAllAtOnce)
				items.Clear();
			else
				for(int i=items.Count-1; i>=0; i--)
					RemoveItem(i);
		}

		protected virtual void SetItem(int index, T item)
		{
			items[index]=item;
		}

		protected virtual void OnItemInserting(int index, T item)
		{}

		protected virtual void OnItemInserted(int index, T item)
		{}

		protected virtual void OnRollbackItemInserted(int index, T item)
		{}

		protected virtual void OnItemRemoved(int index, T item)
		{}

		protected virtual void OnRollbackItemRemoved(int index, T item)
		{}

		private void OnSynchronizeChange(ChangeInfo change)
		{
			if(synchronizeChange!=null)
				synchronizeChange(this, new NotifyChangedEventArgs(change));
		}

		private void CheckWritable()
		{
			if(readOnly)
				throw new CollectionIsReadOnlyException();
		}

		/// <summary>
		/// Adds this list's items to target through its hooks.
		/// </summary>
		public virtual void CloneTo(object target)
		{
			Bag<T> other=(Bag<T>)target;
			foreach(T item in this)
				other.Add(item);
		}

		public object Clone()
		{
			object clone=Activator.CreateInstance(GetType(), true);
			CloneTo(clone);
			return clone;
		}
	}
}
