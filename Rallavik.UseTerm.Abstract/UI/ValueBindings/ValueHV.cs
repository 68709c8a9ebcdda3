/*
 * Keeps the value in its own field. The Value property and the delegates given to the base both
 * write that field and raise NotifyChanged on every set, even for an equal value.
 */
using Rallavik.UseTerm.Framework.DesignByContract;

namespace Rallavik.UseTerm.Abstract.UI.ValueBindings
{
	public class ValueHV<T> : HasValue<T>
	{
		private T value;
		public override T Value 
		{ 
			get { return value; }
			set 
			{
				this.value = value;
				NotifyChanged();
			}
		}

		public ValueHV() : base(null, null) 
		{
			getter = () => value;
			setter = v => { value = v; NotifyChanged(); };
		}
	}
}
