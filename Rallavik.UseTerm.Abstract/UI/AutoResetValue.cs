/*
 * Holds a value that reads once: each get returns it and resets to default.
 */
namespace Rallavik.UseTerm.Abstract.UI
{
	public class AutoResetValue<T>
	{
		private T value;

		public T Value
		{
			get
			{
				T val = value;
				value = default(T);

				return val;
			}

			set
			{
				this.value = value;
			}
		}
	}
}
