/*
 * Sort direction for ordering results; Ascending is the zero default.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public enum SortOrder
	{
		Ascending,
		Descending
	}
}
