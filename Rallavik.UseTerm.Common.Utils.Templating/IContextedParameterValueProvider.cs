/*
 * Provider that also exposes a replaceable Context provider, settable after construction.
 */
namespace Rallavik.UseTerm.Common.Utils.Templating
{
	public interface IContextedParameterValueProvider : IParameterValueProvider
	{
		IParameterValueProvider Context { get; set; }
	}
}
