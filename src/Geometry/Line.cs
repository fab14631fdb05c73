/*
 * A mutable line segment between two points, with a derived direction vector, midpoint and length,
 * and in-place transforms that update both endpoints together.
 */
using System;
using System.Drawing;

namespace Fractals.Geometry {
    public class Line : ICloneable {
        public Line(
            PointF start,
            PointF end
        ) {
            Start = start;
            End = end;
        }

        public Line(
            float startX, float startY, 
            float endX, float endY
        ) : this(new PointF(startX, startY), new PointF(endX, endY)) {}

        public PointF Start { get; set; }
        public PointF End { get; set; }

        public PointF Vector {
            get { return new PointF(End.X - Start.X, End.Y - Start.Y); }
        }

        public PointF Center {
            get { return new PointF((End.X + Start.X) / 2, (End.Y + Start.Y) / 2); }
        }

        public float Length { get { return (float) Math.Sqrt(Vector.X * Vector.X + Vector.Y * Vector.Y); } }

        /// <summary>
        /// Multiplies both endpoints, so the segment scales about the origin rather than its own
        /// centre: factor 2 turns (1, 0)-(2, 0) into (2, 0)-(4, 0). A factor of 0 is ignored,
        /// leaving the segment unchanged.
        /// </summary>
        public void Scale(float scale) {
            if (scale == 0) { return; }
            Start = new PointF(Start.X * scale, Start.Y * scale);
            End = new PointF(End.X * scale, End.Y * scale);
        }

        public void Rotate(float angle) {
            Start = Start.Rotate(angle);
            End = End.Rotate(angle);
        }

        public void Move(float dx, float dy) {
            Start = new PointF(Start.X + dx, Start.Y + dy);
            End = new PointF(End.X + dx, End.Y + dy);
        }

        public void Move(PointF dxy) {
            Move(dxy.X, dxy.Y);
        }

        /// <summary>
        /// PointF is a struct, so the clone's endpoints are independent copies.
        /// </summary>
        public object Clone() { return new Line(Start, End); }
    }
}
