/*
 * Is handed to page script as the browser's scripting object, which is why it is COM-visible. Each
 * method forwards a script call to the owning LogPane, which then shows or hides the details form,
 * raises ActiveTextClicked, or copies an item. The owner is its only state.
 */
namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System;
    using System.Runtime.InteropServices;

    [ComVisible(true)]
    public class HtmlEventCatcher
    {
        #region Fields

        private LogPane owner;

        #endregion

        #region Constructors and Destructors

        public HtmlEventCatcher(LogPane owner)
        {
            // Every forwarding method needs the owner, so a missing owner fails here rather than
            // on a later script call.
            if (owner == null)
            {
                throw new ArgumentNullException("owner");
            }

            this.owner = owner;
        }

        #endregion

        #region Public Methods

        public void ShowErrorDetails(object id, object text, object severity, object techDetails, object timestamp)
        {
            this.owner.OnShowErrorDetails(id, text, severity, techDetails, timestamp);
        }

        public void HideErrorDetails()
        {
            this.owner.OnHideErrorDetails();
        }

        public void ElementClicked(string elementId, string elementHref)
        {
            this.owner.OnActiveTextClicked(new ActiveTextClickedEventArgs(elementId, elementHref));
        }

        public void CopyItemToBuffer(string itemId)
        {
            this.owner.OnCopyItemToBuffer(itemId);
        }

        #endregion
    }
}
