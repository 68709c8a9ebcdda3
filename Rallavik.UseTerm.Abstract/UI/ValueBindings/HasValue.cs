using System;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI.ValueBindings
{
    public class HasValue<T> : IDisposable
    {
        #region Events


        /// <summary>
        /// An event that clients can use to be notified whenever the value changes
        /// </summary>
        public event Action Changed;

        #endregion
        #region Properties


        protected internal Func<T> getter;
        protected internal Action<T> setter;
        private bool disposed = false;

        /// <summary>
        /// Whether some changed events has been sent and not yet processed.
        /// </summary>
        public bool Changing { get { return changingScope.Inside; } }

        /// <summary>
        /// Getter and Setter throw when the matching delegate is null, so a read-only or write-only
        /// binding fails only when it is actually used.
        /// </summary>
        internal Func<T> Getter { get { Preconditions.NotNull(getter, "getter"); return getter; } }

        internal Action<T> Setter { get { Preconditions.NotNull(setter, "setter"); return setter; } }
        
        /// <summary>
        /// Gets and sets current value. Actual value may be stored somewhere else.
        /// </summary>
        public virtual T Value { get { return Getter(); } set { Setter(value); } }

        public string DebugName;

        #endregion

        #region Fields

        private ActionScope changingScope = new ActionScope();

        #endregion

        public HasValue(Func<T> getter, Action<T> setter = null)
        {
            this.getter = getter;
            this.setter = setter;
        }

        public void Dispose()
        {
            disposed = true;
            // After disposal no Changed events are raised, but Disposed fires on every call to
            // Dispose.
            if (Disposed != null) Disposed(); 
        }

        public event Action Disposed;
        /// <summary>
        /// Notifies subscribers that value has changed. 
        /// </summary>
        /// <remarks>Normally you do not need to call this method.
        /// This method raises only once regardless of actual changes.</remarks>
        public void NotifyChanged()
        {
            // The delegate is copied first so a handler removed during notification does not cause
            // a null call.
            Action action = Changed;
            if (action != null && !disposed)
            {
                // Running the handlers inside the scope makes Changing true while they run, which
                // lets dependent handlers detect changes that are still in progress.
                changingScope.Dive(action);
            }
        }

        public override string ToString()
        {
            return DebugName != null ? DebugName : base.ToString();
        }

    }
}
