/*
 * Delegates with no parameters; one returns nothing, the other returns a T.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public delegate void CallVoid();
	public delegate T Call<T>();
}
