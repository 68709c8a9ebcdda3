/*
 * Contract for deciding whether a value in its business type counts as empty.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface IComparerToEmpty
	{
		bool IsEmpty(object valueInBusinessType);
	}
}
