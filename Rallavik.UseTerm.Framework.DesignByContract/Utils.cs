namespace Rallavik.UseTerm.Framework.DesignByContract
{
    using System.Text.RegularExpressions;

    /// <summary>
    /// Service class that contains useful functions for 'Preconditions' and 'Postconditions'
    /// </summary>
    public static class Utils
    {
        public static readonly Regex NonSillyStringRegEx = new Regex(@"\S+", RegexOptions.Multiline | RegexOptions.Compiled);

        /// <summary>
        /// Determines whether the specified string is silly.
        ///  Silly is null, empty or a string holding whitespace symbols only
        /// </summary>
        /// <param name="s">The string to check-up.</param>
        /// <returns>
        ///  <c>true</c> if the specified string is silly; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSilly(string s)
        {
            // The null-or-empty test runs first because Regex.IsMatch throws on a null input. A
            // string of only spaces, tabs or line breaks has no \S match, so it also counts as
            // silly.
            if (string.IsNullOrEmpty(s) || !Utils.NonSillyStringRegEx.IsMatch(s))
            {
                return true;
            }
            return false;
        }
    }
}
