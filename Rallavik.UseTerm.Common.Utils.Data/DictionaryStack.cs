/*
 * Layers dictionaries into a chain in which each level reads through to its parent. Lookups fall
 * back up the chain, while writes and removals change only the local level. A removal on a nested
 * level records the key so that merged views hide it, and adding the key again lifts that.
 * Enumeration and Count on a nested level use a cached merged dictionary built from this level and
 * every ancestor; local writes update that cache and removals discard it.
 */
using System.Collections.Generic;

namespace Rallavik.UseTerm.Common.Utils.Data {
	public class DictionaryStack<TKey, TValue> : DictionaryWrapper<TKey, TValue>, ICollection<KeyValuePair<TKey, TValue>> {
		DictionaryStack<TKey, TValue> parent;
		/// <summary>
		/// Keys removed from this level while it had a parent. The list is created on the first
		/// such removal and is applied only when building the merged view.
		/// </summary>
		List<TKey> removedKeys;
		Dictionary<TKey, TValue> plainValues = null;
		public DictionaryStack<TKey, TValue> Parent {
			get { return parent; }
			internal set { parent = value; }
		}
		public override TValue this[TKey key] {
			get { return base[key]; }
			set { 
				base[key] = value; 
				Unremove(key);
				if (plainValues != null)
					plainValues[key] = value;
			}
		}

		public DictionaryStack() {
		}
		public DictionaryStack(IDictionary<TKey, TValue> dictionary)
			: base(dictionary) {
		}
		public DictionaryStack(IDictionary<TKey, TValue> dictionary, IEqualityComparer<TKey> comparer)
			: base(dictionary, comparer) {
		}
		public DictionaryStack(int capacity)
			: base(capacity) {
		}
		public DictionaryStack(IEqualityComparer<TKey> comparer)
			: base(comparer) {
		}
		public DictionaryStack(int capacity, IEqualityComparer<TKey> comparer)
			: base(capacity, comparer) {
		}

		/// <summary>
		/// Returns a new, empty level that reads through to this one. It is built by CreateNew so
		/// that subclasses keep their own type and comparer.
		/// </summary>
		public DictionaryStack<TKey, TValue> Nest() {
			DictionaryStack<TKey, TValue> result = CreateNew();
			result.Parent = this;
			return result;
		}
		protected virtual DictionaryStack<TKey, TValue> CreateNew() {
			// This constructor has to set parent to null, so it can't define parent argument
			return new DictionaryStack<TKey, TValue>(0);
		}

		/// <summary>
		/// Checks this level first, then recurses up the parents, so the nearest level holding the
		/// key wins; removedKeys is not consulted here.
		/// </summary>
		public override bool TryGetValue(TKey key, out TValue value) {
			bool result;
			if (!(result = base.TryGetValue(key, out value))) {
				if (Parent != null) {
					result = Parent.TryGetValue(key, out value);
				}
			}
			return result;
		}

		public override void SynchronizedAdd(TKey key, TValue value) {
			base.SynchronizedAdd(key, value);
			Unremove(key);
			// The merged cache may hold a parent's entry under this key, which this level shadows.
			if (plainValues != null)
				plainValues[key] = value;
		}

		/// <summary>
		/// A key added again to this level is no longer hidden by its earlier removal.
		/// </summary>
		void Unremove(TKey key) {
			if (removedKeys != null)
				removedKeys.RemoveAll(k => KeyComparer.Equals(k, key));
		}

		IEqualityComparer<TKey> KeyComparer {
			// Casts the wrapped store to Dictionary to get its comparer, so the merged cache and
			// removed-key matching use the same key equality as lookups.
			get { return ((Dictionary<TKey, TValue>)inner).Comparer; }
		}

		/// <summary>
		/// On a nested level the cache is dropped even when nothing is removed. A key held only by
		/// an ancestor stays visible and the call returns false, because only a successful local
		/// removal is recorded.
		/// </summary>
		public override bool SynchronizedRemove(TKey key) {
			// We support only reading the parent's dictionary.
			if (Parent == null) {
				return base.SynchronizedRemove(key);
			} else {
				plainValues = null;
				bool result;
				if (result = base.SynchronizedRemove(key)) {
					if (removedKeys == null)
						removedKeys = new List<TKey>();
					removedKeys.Add(key);
				}
				return result;
			}
		}

		/// <summary>
		/// A nested level with no own entries and no removals passes the parent's enumerator
		/// straight through; otherwise the merged cache is built once and reused until a removal
		/// clears it.
		/// </summary>
		public override IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator() {
			if (Parent == null)
				return base.GetEnumerator();
			else if (base.Count == 0 && removedKeys == null) {
				return Parent.GetEnumerator();
			} else {
				if (plainValues == null)
					plainValues = CreatePlainValues();
				return plainValues.GetEnumerator();
			}
		}
		public override int Count {
			get {
				if (Parent == null)
					return base.Count;
				else if (base.Count == 0 && removedKeys == null) {
					return Parent.Count;
				} else {
					if (plainValues == null)
						plainValues = CreatePlainValues();
					return plainValues.Count;
				}
			}
		}

		/// <summary>
		/// Copies the entries that enumeration gives, parents' included, as Count counts them.
		/// </summary>
		void ICollection<KeyValuePair<TKey, TValue>>.CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex) {
			foreach (KeyValuePair<TKey, TValue> pair in this)
				array[arrayIndex++] = pair;
		}

		/// <summary>
		/// Walks from this level to the root and adds an ancestor's entry only when no nearer level
		/// already holds the key. Example: this level {a:1}, parent {a:2, b:3} gives {a:1, b:3}; if
		/// b was then added here and removed again, the result is {a:1}.
		/// </summary>
		protected Dictionary<TKey, TValue> CreatePlainValues() {
			Dictionary<TKey, TValue> result = new Dictionary<TKey, TValue>(KeyComparer);
			for (DictionaryStack<TKey, TValue> step = this; step != null; step = step.Parent) {
				IEnumerator<KeyValuePair<TKey, TValue>> enumerator = step.GetMyEnumerator();
				while (enumerator.MoveNext()) {
					if (ReferenceEquals(step, this) || !result.ContainsKey(enumerator.Current.Key)) {
						result.Add(enumerator.Current.Key, enumerator.Current.Value);
					}
				}
			}
			if (removedKeys != null) {
				for (int i = 0; i < removedKeys.Count; i++) {
					result.Remove(removedKeys[i]);
				}
			}
			return result;
		}

		/// <summary>
		/// Enumerates only this level's own entries, bypassing the overridden GetEnumerator, so
		/// building the merged view does not recurse into merged views.
		/// </summary>
		protected IEnumerator<KeyValuePair<TKey, TValue>> GetMyEnumerator() {
			return base.GetEnumerator();
		}
	}
}
