/*
 * Wraps a dictionary; every public constructor funnels into one protected constructor that hands
 * the dictionary, capacity and comparer to the base class, then assigns a ReaderWriterLock to lck.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading;

namespace Rallavik.UseTerm.Common.Utils.Data {

	public class MultithreadedDictionary<TKey, TValue> : DictionaryWrapper<TKey, TValue> {

		#region Constructors

		/// <summary>
		/// Null for both arguments binds to the dictionary-and-comparer overload, since null cannot
		/// convert to int.
		/// </summary>
		public MultithreadedDictionary()
			: this(null, null) {}

		public MultithreadedDictionary(IDictionary<TKey, TValue> dictionary)
			: this(dictionary, null) {}

		public MultithreadedDictionary(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
			: this(dictionary, 0, comparer) {}

		public MultithreadedDictionary(int capacity)
			: this(capacity, null) {}

		public MultithreadedDictionary(IEqualityComparer<TKey> comparer)
			: this(0, comparer) {}

		public MultithreadedDictionary(int capacity, IEqualityComparer<TKey> comparer)
			: this(null, capacity, comparer) {}

		protected MultithreadedDictionary(IDictionary<TKey, TValue> dictionary, int capacity, IEqualityComparer<TKey> comparer)
			: base(dictionary, capacity, comparer) {
			// Runs after the base constructor, so lck is still unassigned while that constructor
			// executes.
			lck = new ReaderWriterLock();
		}

		#endregion

	}

}
