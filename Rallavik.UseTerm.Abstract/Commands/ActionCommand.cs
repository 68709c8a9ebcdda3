/*
 * Runs an action on demand, but only while every given condition holds. It re-raises any
 * condition's invalidation as its own CanRunInvalidated event, so listeners know to read CanRun
 * again.
 */
using System;
using System.Linq;

namespace Rallavik.UseTerm.Abstract.Commands
{
    /// <summary>
    /// Runs an action when all its conditions are true.
    /// </summary>
    public class ActionCommand : Command
    {
        private readonly Action action;
        private readonly Condition[] conditions;

        public event EventHandler CanRunInvalidated;

        public ActionCommand(Action action, params Condition[] conditions)
        {
            this.action = action;
            this.conditions = conditions;
            // Each handler captures this command, so the conditions keep the command reachable for
            // as long as they live.
            foreach (var condition in conditions)
                condition.Invalidated += (sender, args) =>
                {
                    var handler = CanRunInvalidated;
                    if (handler != null)
                        handler(this, EventArgs.Empty);
                };
        }

        public bool CanRun
        {
            // All is true on an empty array, so a command built with no conditions can always run.
            get { return conditions.All(c => c.IsTrue); }
        }

        public bool RunIfCan()
        {
            if (!CanRun)
                return false;
            action();
            return true;
        }
    }
}
