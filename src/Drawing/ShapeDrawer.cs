/*
 * Draws shapes as plain line segments with one pen that can be replaced. Objects passed in that
 * are not Shape instances draw nothing.
 */
namespace Fractals.Drawing
{
	using System.Drawing;

	using Fractals.Geometry;


	public class ShapeDrawer : AbstractDrawer
	{
		public ShapeDrawer()
		{
			LinesPen = new Pen(Color.Black);
		}

		public Pen LinesPen { get; set; }

		protected override void DoDraw(Graphics g, PositionedObject obj, Viewport viewport)
		{
			var shape = obj as Shape;
			if (shape != null)
			{
				// draw each line
				foreach (var line in shape.AbsolutePositionedLines)
				{
					g.DrawLine(this.LinesPen, line.Start, line.End);
				}
			}
		}
	}
}
