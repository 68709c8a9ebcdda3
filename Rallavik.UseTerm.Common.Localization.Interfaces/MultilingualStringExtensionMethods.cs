/*
 * Null-tolerant helpers for multilingual strings and plain strings.
 */
namespace Rallavik.UseTerm.Common.Localization.Interfaces
{
    public static class MultilingualStringExtensionMethods
    {
        public static string ToStringOrNull(this IMultilingualString mlstring)
        {
            return mlstring == null ? null : mlstring.ToString();
        }

        /// <summary>
        /// True for null, a zero-length string, or an empty multilingual string; any other object,
        /// including a whitespace-only string, gives false.
        /// </summary>
        public static bool IfStringOrMlStringIsEmpty(this object v)
        {
            return
                (v == null)
                ||
                ((v is string) && (v as string).Length == 0)
                ||
                ((v is IMultilingualString) && (v as IMultilingualString).IsEmpty)
                ;
        }
    }
}
