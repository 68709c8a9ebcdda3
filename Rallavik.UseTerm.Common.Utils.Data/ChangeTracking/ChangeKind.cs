/*
 * Kinds of change an object can report; Undefined is the zero default.
 */
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public enum ChangeKind
	{
		Undefined,
		PropertyChanged,
		ItemAdded,
		ItemRemoved
	}
}
