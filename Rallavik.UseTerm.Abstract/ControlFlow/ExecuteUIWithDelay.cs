using System.Windows.Forms;

namespace Rallavik.UseTerm.Abstract.ControlFlow
{
    /// <summary>
    /// Delays UI actions with the form's timer.
    /// </summary>
    public class ExecuteUIWithDelay
    {
        private readonly Timer timer;

        public ExecuteUIWithDelay(Timer timer)
        {
            this.timer = timer;
        }
    }
}
