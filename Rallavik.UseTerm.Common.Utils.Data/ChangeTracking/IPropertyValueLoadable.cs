/*
 * Contract for pushing and pulling property values by name. Push returns an
 * IPropertyValueLoadable, so calls can be chained, and one overload takes a change-tracking flag.
 */
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public interface IPropertyValueLoadable
	{
		IPropertyValueLoadable Push(string propertyName, object propertyValue);
		IPropertyValueLoadable Push(string propertyName, object propertyValue, bool trackChange);
		object Pull(string propertyName);
		bool IsPropertyLoaded(string propertyName);
	}
}
