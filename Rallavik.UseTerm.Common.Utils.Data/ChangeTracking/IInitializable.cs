/*
 * Contract for an initialization phase, entered by paired begin and end calls or by a disposable
 * scope.
 */
using System;
namespace Rallavik.UseTerm.Common.Utils.Data.ChangeTracking
{
	public interface IInitializable
	{
		bool Initializing
		{
			get;
		}
		void BeginInitialize();
		void EndInitialize();
		IDisposable NewInitializationScope();
	}
}
