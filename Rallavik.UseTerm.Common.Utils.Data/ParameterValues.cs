/*
 * A dictionary stack of named values whose keys match case-insensitively under the invariant
 * culture. CreateNew is overridden so that every nested level is another ParameterValues with the
 * same comparer.
 */
using System;
using System.Collections.Generic;

namespace Rallavik.UseTerm.Common.Utils.Data
{
	public class ParameterValues : DictionaryStack<string, object>
	{
		public ParameterValues()
			: this(null)
		{
		}
		public ParameterValues(IDictionary<string, object> dictionary)
			: base(dictionary, StringComparer.InvariantCultureIgnoreCase)
		{
		}
		public ParameterValues(int capacity)
			: base(capacity, StringComparer.InvariantCultureIgnoreCase)
		{
		}
		public new ParameterValues Nest() {
			return (ParameterValues)base.Nest();
		}
		protected override DictionaryStack<string, object> CreateNew() {
			return new ParameterValues(0);
		}
	}
}
