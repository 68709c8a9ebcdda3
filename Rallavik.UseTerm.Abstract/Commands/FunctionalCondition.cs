using System;

namespace Rallavik.UseTerm.Abstract.Commands
{
    /// <summary>
    /// Condition computed by a function; a function that throws counts as false.
    /// </summary>
    public class FunctionalCondition : Condition
    {
        private readonly Func<bool> isTrue;

        public event EventHandler Invalidated;

        public bool Disabled { get; set; }

        public FunctionalCondition(Func<bool> isTrue)
        {
            this.isTrue = isTrue;
        }

        public bool IsTrue
        {
            get
            {
                try
                {
                    return isTrue();
                }
                catch (Exception)
                {
                    return false;
                }
            }
        }

        /// <summary>
        /// Tells the listeners that IsTrue may have changed; a disabled condition stays silent.
        /// </summary>
        public void Invalidate()
        {
            var handler = Invalidated;
            if (!Disabled && handler != null)
                handler(this, EventArgs.Empty);
        }
    }
}
