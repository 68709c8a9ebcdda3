/*
 * Void delegates that take one, two or three typed parameters.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public delegate void Exec<T>(T parameter);
	public delegate void Exec<T1, T2>(T1 parameter1, T2 parameter2);
	public delegate void Exec<T1, T2, T3>(T1 parameter1, T2 parameter2, T3 parameter3);
}
