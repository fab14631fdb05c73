/*
 * Builds a linear fractal by fitting a template shape onto line segments again and again.
 * Calculate starts from each base line. CalculateInternal reports the current fragment through the
 * event, then takes each line of that fragment as a new base and recurses with the fragment mapped
 * onto it. No results are stored, so subscribers must collect what they need during Calculate.
 * Rotate and Scale change the stored geometry, and the next Calculate sees those changes.
 */
namespace Fractals.Geometry
{
	using System.Drawing;

	using Fractals.Core;


	public delegate void FractalFragmentCalculatedHandler(
		LinearFractal sender,
		FractalFragmentCalculatedEventArgs ea
	);

	public class LinearFractal : PositionedObject
	{
		public LinearFractal(Line baseLine, Shape baseFragment)
			: this(new Line[] { baseLine }, baseFragment)
		{
		}

		/// <summary>
		/// Stores the results of Clone and DeepClone rather than the arguments, and Rotate and
		/// Scale act on these stored objects.
		/// </summary>
		public LinearFractal(Line[] baseLines, Shape baseFragment)
		{
			this.baseFragment = baseFragment.Clone() as Shape;
			this.baseLines = baseLines.DeepClone();
		}

		public override object Clone()
		{
			// The constructor clones the fields again. Center is copied separately because the
			// constructor does not set it.
			return new LinearFractal(this.baseLines, this.baseFragment) { Center = this.Center };
		}

		/// <summary>
		/// Center is left unchanged. Anything computed earlier is not updated, so call Calculate
		/// again.
		/// </summary>
		public override void Rotate(float angle)
		{
			foreach (var line in this.baseLines)
			{
				line.Rotate(angle);
			}
			this.baseFragment.Rotate(angle);
		}

		public override void Scale(float scale)
		{
			this.baseFragment.Scale(scale);
			foreach (var line in this.baseLines)
			{
				line.Scale(scale);
			}
		}

		/// <summary>
		/// Raises one event per fragment. Example: with one base line, a two-line fragment and a
		/// depth of 3, it raises 1 + 2 + 4 = 7 events, fewer if zero-length lines cut branches off.
		/// A depth below 1 raises none.
		/// </summary>
		public void Calculate(int deep)
		{
			if (deep < 1)
			{
				return;
			}

			foreach (var baseLine in this.baseLines)
			{
				CalculateInternal(baseLine, this.baseFragment, 1, deep);
			}
		}

		/// <summary>
		/// Works depth-first. The event fires before recursing, so subscribers see a fragment
		/// before any of its children.
		/// </summary>
		public void CalculateInternal(Line baseLine, Shape fragment, int currentDeep, int deep)
		{
			// notify subscribers with fractal fragment
			if (this.FractalFragmentCalculatedEvent != null)
			{
				// Handlers get clones, so changing them does not alter the geometry used by the
				// deeper levels.
				this.FractalFragmentCalculatedEvent(this, new FractalFragmentCalculatedEventArgs(
					(Line)baseLine.Clone(),
					(Shape)fragment.Clone(),
					currentDeep));
			}

			// finish or calculate deeper
			if (currentDeep == deep)
			{
				return;
			}
			// Each line of the current fragment becomes the base line of the next level.
			foreach (var nextBaseLine in fragment.Lines)
			{
				var tmpFragment = GetNextFragment(baseLine, fragment, nextBaseLine);
				if (tmpFragment != null)
				{
					CalculateInternal(nextBaseLine, tmpFragment, currentDeep + 1, deep);
				}
			}
		}

		/// <summary>
		/// Maps the fragment from baseLine onto nextBaseLine. It rotates by the angle between the
		/// two lines, scales by their length ratio and moves the result from baseLine's center to
		/// nextBaseLine's center. Example: base (0,0)-(2,0) and next (0,0)-(0,1) give cos 0, sin 1
		/// and scale 0.5, which is a quarter turn at half size.
		/// </summary>
		static Shape GetNextFragment(Line baseLine, Shape fragment, Line nextBaseLine)
		{
			// get angle and scale
			if (baseLine.Length == 0 || nextBaseLine.Length == 0)
			{
				return null;
			}

			// coordinates of two lines
			var bV = baseLine.Vector;
			var bnV = nextBaseLine.Vector;

			// The dot product and cross product give the cosine and sine of the angle once they
			// are divided by both lengths.
			var v = (bV.X * bnV.X + bV.Y * bnV.Y);
			var vp = bV.X * bnV.Y - bV.Y * bnV.X;

			var l = baseLine.Length;
			var ln = nextBaseLine.Length;

			var cosda = v / (l * ln);
			var sinda = vp / (l * ln);

			var scale = ln / l;

			var bC = baseLine.Center;
			var bnC = nextBaseLine.Center;

			var nextFragmentLines = new Line[fragment.Lines.Length];
			for (int i = 0; i < fragment.Lines.Length; i++)
			{
				var line = fragment.Lines[i];
				var tmpLine = (Line)line.Clone();

				// The rotation is about the origin, so baseLine's center is moved there first.
				// Only then are the standard rotation formulas applied to both endpoints.
				tmpLine.Move(-bC.X, -bC.Y);

				var start = tmpLine.Start;
				var x1 = cosda * start.X - sinda * start.Y;
				var y1 = sinda * start.X + cosda * start.Y;
				tmpLine.Start = new PointF(x1, y1);

				var end = tmpLine.End;
				var x2 = cosda * end.X - sinda * end.Y;
				var y2 = sinda * end.X + cosda * end.Y;
				tmpLine.End = new PointF(x2, y2);

				tmpLine.Scale(scale);
				tmpLine.Move(bnC);

				nextFragmentLines[i] = tmpLine;
			}

			return new Shape(nextFragmentLines);
		}

		// event
		public event FractalFragmentCalculatedHandler FractalFragmentCalculatedEvent;


		readonly Shape baseFragment;
		readonly Line[] baseLines;
	}
}
