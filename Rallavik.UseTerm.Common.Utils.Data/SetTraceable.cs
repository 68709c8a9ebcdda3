/*
 * Traceable set in which each item is its own key, so uniqueness follows the comparer passed in;
 * change tracking, loading and cloning all come from KeyedSetTraceable.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;

namespace Rallavik.UseTerm.Common.Utils.Data
{
    public class SetTraceable<T> : KeyedSetTraceable<T, T>
    {
        public SetTraceable()
        { }

        public SetTraceable(IEqualityComparer<T> comparer)
            : base(comparer, 0)
        { }

        public SetTraceable(IEqualityComparer<T> comparer, int dictionaryCreationThreshold)
            : base(comparer, dictionaryCreationThreshold)
        { }

        protected override T GetKeyForItem(T item)
        {
            return item;
        }
    }
}
