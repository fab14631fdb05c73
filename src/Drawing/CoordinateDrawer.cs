/*
 * Draws a coordinate marker for one positioned object: optional dashed crosshair lines through its
 * centre spanning the viewport rectangle, an optional small circle at the centre, and an optional
 * label with the centre's coordinates. DoDraw runs the parts in that order, so the label is
 * painted over the lines. The constructor turns the crosshair and label on and the circle off.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

using Fractals.Geometry;

namespace Fractals.Drawing {
    public class CoordinateDrawer : AbstractDrawer {
        public CoordinateDrawer()
            : base() {

            AxisPen = new Pen(Color.FromArgb(170, 170, 255)) {
                DashStyle = DashStyle.Dash
            };
            DoesDrawAxis = true;

            PointPen = new Pen(Color.Black);
            PointSize = 1;
            DoesDrawPoint = false;

            DoesDrawHint = true;
            HintOffset = new PointF(10, 10);
            HintTextPen = new Pen(Color.Black);
            HintFont = new Font(FontFamily.GenericSansSerif, 7);
        }

        public Pen AxisPen { get; set; }
        public bool DoesDrawAxis { get; set; }

        public Pen PointPen { get; set; }
        public float PointSize { get; set; }
        public bool DoesDrawPoint { get; set; }

        public bool DoesDrawHint { get; set; }
        public PointF HintOffset { get; set; }
        public Pen HintTextPen { get; set; }
        public Font HintFont { get; set; }

        protected override void DoDraw(Graphics g, PositionedObject obj, Viewport viewport) {
            if (DoesDrawAxis) { DrawAxis(g, obj, viewport); }

            if (DoesDrawPoint) { DrawPoint(g, obj, viewport); }

            if (DoesDrawHint) { DrawHint(g, obj); }
        }

        /// <summary>
        /// The int casts truncate toward zero, so a centre of (12.9, -3.7) reads "(12,-3)". The
        /// text's top-left corner is placed HintOffset to the right of and below the centre.
        /// </summary>
        private void DrawHint(Graphics g, PositionedObject obj) {
            g.DrawString(
                String.Format("({0},{1})", (int) obj.Center.X, (int) obj.Center.Y),
                HintFont,
                HintTextPen.Brush,
                new PointF(
                    obj.Center.X + HintOffset.X,
                    obj.Center.Y + HintOffset.Y
                )
            );
        }

        /// <summary>
        /// PointSize is the circle's diameter, and the bounding box is shifted by half of it to
        /// centre the circle; with the default size 1 at (10, 20) the box is (9.5, 19.5, 1, 1).
        /// </summary>
        private void DrawPoint(Graphics g, PositionedObject obj, Viewport viewport) {
            g.DrawEllipse(
                PointPen,
                obj.Center.X - PointSize / 2,
                obj.Center.Y - PointSize / 2,
                PointSize,
                PointSize
            );
        }

        /// <summary>
        /// Each line runs from edge to edge of the viewport rectangle, so it crosses the whole
        /// visible area when the centre lies inside it.
        /// </summary>
        private void DrawAxis(Graphics g, PositionedObject obj, Viewport viewport) {
            g.DrawLine(
                AxisPen,
                obj.Center.X,
                viewport.CircumscribedRectangle.Top,
                obj.Center.X,
                viewport.CircumscribedRectangle.Bottom
            );
            g.DrawLine(
                AxisPen,
                viewport.CircumscribedRectangle.Left,
                obj.Center.Y,
                viewport.CircumscribedRectangle.Right,
                obj.Center.Y
            );
        }
    }
}
