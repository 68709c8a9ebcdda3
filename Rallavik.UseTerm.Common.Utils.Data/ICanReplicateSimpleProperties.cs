/*
 * Contract for copying simple property values into a loadable target, skipping the names passed
 * for exclusion.
 */
using Rallavik.UseTerm.Common.Utils.Data.ChangeTracking;
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface ICanReplicateSimpleProperties
	{
		void ReplicateAllSimpleProperties(IPropertyValueLoadable target, params string[] propertiesToExclude);
	}
}
