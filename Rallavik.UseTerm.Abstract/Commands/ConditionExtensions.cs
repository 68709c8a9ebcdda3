/*
 * Helpers over condition lists: add a new function-backed condition and get it back, invalidate
 * the function-backed ones, or disable all of them.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Rallavik.UseTerm.Abstract.Commands
{
    public static class ConditionExtensions
    {
        public static FunctionalCondition AddNew(this IList<Condition> list, Func<bool> isTrue)
        {
            var condition = new FunctionalCondition(isTrue);
            list.Add(condition);
            return condition;
        }

        public static void Invalidate(this IEnumerable<Condition> list)
        {
            // Conditions of other types are skipped here; only FunctionalCondition items are
            // invalidated.
            foreach (var condition in list.OfType<FunctionalCondition>())
                condition.Invalidate();
        }

        public static void Disable(this IEnumerable<Condition> list)
        {
            foreach (var condition in list)
                condition.Disabled = true;
        }
    }
}
