/*
 * Holds a path of text tokens, each with a start and end range. The path starts empty with
 * capacity five.
 */
using System.Collections.Generic;
using Rallavik.UseTerm.Abstract;

namespace Rallavik.UseTerm.Abstract
{
	public class TermRefLocation
	{
		public struct Token
		{
			public string Text;
			public int RangeStart;
			public int RangeEnd;
		}

		private List<Token> path;

		public List<Token> Path
		{
			get { return path; }
			protected set { path = value; }
		}

		public TermRefLocation()
		{
			Path = new List<Token>(5);
		}
	}
}
