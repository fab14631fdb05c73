/*
 * Carries the data for one fragment notification: the line the fragment was fitted to, the
 * fragment itself and its recursion depth. Top-level fragments have depth 1.
 */
namespace Fractals.Geometry
{
	using System;


	public class FractalFragmentCalculatedEventArgs : EventArgs
	{
		public FractalFragmentCalculatedEventArgs(Line baseLine, Shape fragment, int deep)
		{
			this.baseLine = baseLine;
			this.fragment = fragment;
			this.deep = deep;
		}

		public Line BaseLine
		{
			get { return this.baseLine; }
		}

		public Shape Fragment
		{
			get { return this.fragment; }
		}

		public int Deep
		{
			get { return this.deep; }
		}

		readonly Line baseLine;
		readonly Shape fragment;
		readonly int deep;
	}
}
