using System;
using Rallavik.UseTerm.Abstract.UI.ValueBindings;
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI.SearchScopesEditing
{
    /// <summary>
    /// Provides a way to combine in-GUI edited name and in-place defined name.
    /// </summary>
    /// <remarks>
    /// This is for internal use only for the needs in ScopeViewItem.
    /// </remarks>
    public class EditedOrPredefinedName
    {
        #region Properties



        /// <summary>
        /// String for when data is in edit mode
        /// </summary>
        public string Edited { get; set; }

        /// <summary>
        /// String for when data is in predefined mode
        /// </summary>
        public string Predefined { get; set; }

        /// <summary>
        /// Whether data is currently in predefined mode or not
        /// </summary>
        public HasValue<bool> IsPredefinedModeHV { get; protected set; }

        /// <summary>
        /// Depending of the mode returns one of the two strings - Edited or Predefined one
        /// </summary>
        public HasValue<string> NameHV { get; protected set; }


        #endregion
        public EditedOrPredefinedName(HasValue<bool> isPredefinedModeHV)
        {
            Preconditions.NotNull(isPredefinedModeHV, "isPredefinedModeHV");
            IsPredefinedModeHV = isPredefinedModeHV;
            // The name reads from and writes to whichever field matches the current mode;
            // switching modes keeps both strings and only changes which one is shown.
            NameHV = new HasValue<string>(
                () => IsPredefinedModeHV.Value ? Predefined : Edited,
                (v) =>
                    {
                        if (IsPredefinedModeHV.Value)
                            Predefined = v;
                        else
                            Edited = v;
                        NameHV.NotifyChanged();
                    }
                    )
                    {
                        DebugName = "EditedOrPredefinedName/NameHV"
                    };

            // A mode switch changes the visible name without any setter call, so subscribers of
            // NameHV are notified here.
            IsPredefinedModeHV.Changed += new Action(NameHV.NotifyChanged);
        }
    }
}
