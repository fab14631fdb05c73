/*
 * Pure helpers that return a new PointF moved by an offset, scaled about the origin or rotated
 * about the origin. PointF is a struct, so the caller's point is left as it is.
 */
namespace Fractals.Geometry
{
	using System;
	using System.Drawing;


	public static class PointFExtensions
	{
		public static PointF Move(this PointF point, PointF dxy)
		{
			return Move(point, dxy.X, dxy.Y);
		}

		public static PointF Move(this PointF point, float dx, float dy)
		{
			return new PointF(point.X + dx, point.Y + dy);
		}

		public static PointF Scale(this PointF point, float scale)
		{
			return new PointF(point.X * scale, point.Y * scale);
		}

		/// <summary>
		/// The angle is in radians and positive turns from +X toward +Y. For example, (1, 0)
		/// rotated by π/2 gives about (0, 1). The math is done in double and narrowed back to
		/// float.
		/// </summary>
		public static PointF Rotate(this PointF point, float da)
		{
			double cosda = Math.Cos(da);
			double sinda = Math.Sin(da);

			double x = cosda * point.X - sinda * point.Y;
			double y = sinda * point.X + cosda * point.Y;

			return new PointF((float)x, (float)y);
		}
	}
}
