using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.ControlFlow
{
    public static class ExecuteWithDelay
    {
        /// <summary>
        /// Runs the actions one by one on the UI thread, each after the delay. The enumerator is
        /// advanced lazily, just before the wait for its action, so enumerating may decide to stop.
        /// The callback, if any, runs at the end or after a failure.
        /// </summary>
        public static void Do(IEnumerable<Action> actions, TimeSpan delay, Action callback)
        {
            var enumerator = actions.GetEnumerator();
            var timer = new Timer { Interval = Math.Max(1, (int)delay.TotalMilliseconds) };
            Action finish = () =>
            {
                timer.Stop();
                timer.Dispose();
                enumerator.Dispose();
                if (callback != null)
                    callback();
            };
            timer.Tick += (sender, args) =>
            {
                try
                {
                    enumerator.Current();
                    if (enumerator.MoveNext())
                        return;
                }
                catch (Exception)
                {
                }
                finish();
            };
            if (enumerator.MoveNext())
                timer.Start();
            else
                finish();
        }
    }
}
