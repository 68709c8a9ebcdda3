/*
 * Provider with a Name that the registry uses as its lookup prefix.
 */
namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public interface INamedParameterValueProvider : IParameterValueProvider
	{
		string Name { get; }
	}
}
