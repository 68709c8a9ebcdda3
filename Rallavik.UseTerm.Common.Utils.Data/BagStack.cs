using System;
using System.Collections.Generic;
using System.Linq;

using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	/// <summary>
	/// Двунаправленный, копирующий на запись, nest-восстанавливаемый список.
	/// </summary>
	public class BagStack<T>: Bag<T>
	{
		/// <summary>
		/// parent is shared read-only until the first write. After parentCopied is set, this list
		/// owns its own items.
		/// </summary>
		private BagStack<T> parent;
		private bool parentCopied;

		/// <summary>
		/// Устанавливает или считывает родительский список элементов.
		/// </summary>
		public BagStack<T> Parent
		{
			get
			{
				return parent;
			}
			internal set
			{
				parent=value;
			}
		}
		/// <summary>
		/// Определяет количество элементов в данном списке (пере-списка).
		/// </summary>
		public override int Count
		{
			get
			{
				// Until the first write a nested list has no items of its own, so every read is
				// forwarded to the parent. A nested list therefore sees later changes made to its
				// parent until its own first write.
				if(parent==null || parentCopied)
					return base.Count;
				else
					return Parent.Count;
			}
		}

		public BagStack() : base()
		{}

		public BagStack(int capacity) : base(capacity)
		{}

		public BagStack(IList<T> list) : base(list)
		{}

		protected override void InsertItem(int index, T item)
		{
			// Each mutator copies the parent first, so the change applies to this list's own copy
			// and never to the parent.
			EnsureParentCopied();
			base.InsertItem(index, item);
		}

		protected override void RemoveItem(int index)
		{
			EnsureParentCopied();
			base.RemoveItem(index);
		}

		protected override void ClearItems()
		{
			EnsureParentCopied();
			base.ClearItems();
		}

		protected override void SetItem(int index, T item)
		{
			EnsureParentCopied();
			base.SetItem(index, item);
		}

		/// <summary>
		/// Получает пере-список для текущего списка. не влияя на пере-список
		/// однако любое изменение в текущем списке не влияет на пере-список.
		/// </summary>
		public BagStack<T> Nest()
		{
			// CreateNew is virtual so derived lists nest as their own type; the new list starts
			// with capacity 0 because its items come from the parent on first write.
			BagStack<T> list=CreateNew();
			list.Parent=this;
			return list;
		}

		/// <summary>
		/// Получает новый экземпляр пере-списка
		/// </summary>
		protected virtual BagStack<T> CreateNew()
		{
			return new BagStack<T>(0);
		}

		/// <summary>
		/// Устанавливает элемент по указанному индексу.
		/// </summary>
		/// <param name="index">Индекс элемента.</param>
		/// <returns>Элемент списка</returns>
		public override T this[int index]
		{
			set
			{
				EnsureParentCopied();
				base[index]=value;
			}
		}

		/// <summary>
		/// Получает элемент по указанному индексу.
		/// </summary>
		/// <param name="index">Индекс элемента.</param>
		/// <returns>Элемент списка</returns>
		public override T GetByIndex(int index)
		{
			if(parent==null || parentCopied)
				return base.GetByIndex(index);
			else
				return Parent.GetByIndex(index);
		}

		/// <summary>
		/// Получает итератор всех элементов списка (пере-списка).
		/// </summary>
		/// <returns>Итератор всех элементов списка</returns>
		public override IEnumerator<T> GetEnumerator()
		{
			if(parent==null || parentCopied)
				return base.GetEnumerator();
			else
				return Parent.GetEnumerator();
		}

		/// <summary>
		/// Копирует элементы списка (пере-списка) в массив от указанного индекса.
		/// </summary>
		/// <param name="array">Массив</param>
		/// <param name="index">Индекс</param>
		public override void CopyTo(T [] array, int index)
		{
			if(parent==null || parentCopied)
				base.CopyTo(array, index);
			else
				Parent.CopyTo(array, index);
		}

		/// <summary>
		/// Проверяет наличие данного элемента в списке (пере-списке).
		/// </summary>
		/// <param name="item">Элемент</param>
		/// <returns>Истина если элемент найден, иначе ложь</returns>
		public override bool Contains(T item)
		{
			if(parent==null || parentCopied)
				return base.Contains(item);
			else
				return Parent.Contains(item);
		}

		/// <summary>
		/// Получает индекс элемента в списке (пере-списке).
		/// </summary>
		/// <param name="item">Элемент</param>
		/// <returns>Индекс элемента если найден, иначе отрицательное число</returns>
		public override int IndexOf(T item)
		{
			if(parent==null || parentCopied)
				return base.IndexOf(item);
			else
				return Parent.IndexOf(item);
		}

		/// <summary>
		/// Проверяет родительский список на необходимость скопировать элементы
		/// в данный список. Действие выполняется не более одного раза.
		/// </summary>
		protected void EnsureParentCopied()
		{
			if(parent!=null && !parentCopied)
			{
				// The copy is a snapshot of the parent's elements at the moment of the first
				// write, enumerated through the parent's own forwarding. With parent A over B, C
				// copies what A currently shows.
				items=new List<T>(Parent);
				parentCopied=true;
			}
		}
	}
}
