using System.Collections;
using System.Collections.Generic;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	/// <summary>
	/// Перечисление из единственного объекта: возвращает переданный объект ровно один раз.
	/// </summary>
	public class SingleEnumerableEx<T> : IEnumerable<T>
	{
		private readonly T obj;

		public SingleEnumerableEx(T obj)
		{
			this.obj = obj;
		}

		public IEnumerator<T> GetEnumerator()
		{
			yield return obj;
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
