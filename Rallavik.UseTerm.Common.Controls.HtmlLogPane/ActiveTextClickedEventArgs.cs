/*
 * Carries the id and href of a clicked active element from HtmlEventCatcher.ElementClicked to
 * ActiveTextClicked handlers, stored as given without checks.
 */
namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System;

    public class ActiveTextClickedEventArgs : EventArgs
    {
        #region Constructors and Destructors

        public ActiveTextClickedEventArgs(string elementId, string elementHref)
        {
            this.ElementId = elementId;
            this.ElementHref = elementHref;
        }

        #endregion

        #region Public Fields

        public string ElementHref;

        public string ElementId;

        #endregion
    }
}
