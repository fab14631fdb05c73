namespace Fractals.Geometry
{
	using System.Drawing;


	public class PositionedObject : System.ICloneable
	{
		public PositionedObject()
			: this(new PointF(0, 0))
		{
		}

		public PositionedObject(PointF center)
		{
			this.center = center;
		}

		public PointF Center
		{
			get { return center; }

			set { this.center = value; }
		}

		public virtual RectangleF CircumscribedRectangle
		{
			// It spans float.MinValue / 2 to float.MaxValue / 2 both ways, so objects without their
			// own bounds count as visible everywhere.
			get { return new RectangleF(float.MinValue / 2, float.MinValue / 2, float.MaxValue, float.MaxValue); }
		}


		public virtual void MoveTo(float x, float y)
		{
			// Only the centre moves. Subclasses that hold geometry override this method to move
			// their points as well.
			this.center.X = x;
			this.center.Y = y;
		}

		public void Move(float dx, float dy)
		{
			MoveTo(this.center.X + dx, this.center.Y + dy);
		}

		public void Move(PointF dxy)
		{
			Move(dxy.X, dxy.Y);
		}

		public void MoveTo(PointF xy)
		{
			MoveTo(xy.X, xy.Y);
		}

		/// <summary>
		/// The base implementation ignores rotation and scale, so grid and cursor markers keep
		/// their shape when the scene is transformed.
		/// </summary>
		public virtual void Rotate(float angle)
		{
			// no rotation, cause created for coordinate system
		}

		public virtual void Scale(float scale)
		{
			// no scale, cause created for coordinate system
		}

		public virtual object Clone()
		{
			return new PositionedObject(this.Center);
		}


		PointF center;
	}
}
