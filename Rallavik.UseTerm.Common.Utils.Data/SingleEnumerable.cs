/*
 * Wraps one non-null object as a non-generic sequence; each GetEnumerator call starts a fresh
 * enumerator, so the object can be enumerated many times.
 */
using System.Collections;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	/// <summary>
	/// Перечисление из единственного объекта: перечислитель возвращает переданный объект ровно один раз.
	/// </summary>
	public class SingleEnumerable : IEnumerable
	{
		private object obj;

		public SingleEnumerable(object obj)
		{
			Preconditions.NotNull(obj, "obj");
			this.obj = obj;
		}

		public IEnumerator GetEnumerator()
		{
			return new SingleEnumerator(obj);
		}

		private class SingleEnumerator : IEnumerator
		{
			private object obj;
			private byte pos = 0;

			public SingleEnumerator(object obj)
			{
				this.obj = obj;
			}

			public object Current
			{
				// Returns the object in every state, before MoveNext and after the end alike,
				// without throwing.
				get { return obj; }
			}

			public bool MoveNext()
			{
				// The first call returns true and later calls return false until Reset sets pos
				// back to zero.
				return (pos++ == 0);
			}

			public void Reset()
			{
				pos = 0;
			}
		}
	}
}
