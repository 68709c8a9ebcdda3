/*
 * Marks code running inside Dive. Inside is true during the action and is restored to its earlier
 * value afterwards, even on exception, so nested dives unwind correctly.
 */
using System;
using Rallavik.UseTerm.Abstract.Documents.Storages;

namespace Rallavik.UseTerm.Abstract.UI
{
	public class ActionScope
	{
		private bool inside;

		public bool Inside
		{
			get { return inside; }
			protected set { inside = value; }
		}

		public void Dive(Action action)
		{
			bool insideCaptured = Inside;
			try
			{
				Inside = true;
				action(); 
			}
			finally
			{
				Inside = insideCaptured;
			}
		}
	}
}
