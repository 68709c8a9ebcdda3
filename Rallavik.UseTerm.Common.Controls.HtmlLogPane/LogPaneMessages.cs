namespace Rallavik.UseTerm.Common.Controls.HtmlLogPane
{
    using System.Collections.ObjectModel;

    /// <summary>
    ///     The log pane messages collection. Extends <see cref="KeyedCollection{TKey,TItem}" />
    /// </summary>
    public class LogPaneMessages : KeyedCollection<string, LogPaneMessage>
    {
        #region Methods

        /// <summary>
        ///     When implemented in a derived class, extracts the key from the specified element.
        /// </summary>
        /// <param name="item">
        ///     The element from which to extract the key.
        /// </param>
        /// <returns>
        ///     The key for the specified element.
        /// </returns>
        protected override string GetKeyForItem(LogPaneMessage item)
        {
            // Id is the key. Adding a second message with the same Id throws ArgumentException,
            // and Messages[id] lookups rely on this key.
            return item.Id;
        }

        #endregion
    }
}
