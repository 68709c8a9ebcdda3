using System;

namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	/// <summary>
	/// Begins initialization when created and ends it when disposed.
	/// </summary>
	public class InitializationScope : IDisposable
	{
		private readonly IInitializable initializable;

		public InitializationScope(IInitializable initializable)
		{
			this.initializable = initializable;
			initializable.BeginInitialize();
		}

		public void Dispose()
		{
			initializable.EndInitialize();
		}
	}
}
