/*
 * Deployment environment kinds; Undefined is the zero default.
 */
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public enum EnvironmentType
	{
		Undefined,
		Stage,
		Production
	}
}
