/*
 * Exposes a string-keyed dictionary for attaching arbitrary values to an object.
 */
using System.Collections.Generic;
namespace Rallavik.UseTerm.Common.Utils.Data
{
	public interface ITagged
	{
		Dictionary<string, object> Tag
		{
			get;
		}
	}
}
