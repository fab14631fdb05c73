/*
 * Paints a background for the drawing surface: a grid of evenly spaced lines and a pair of axes.
 * Both are anchored at the surface object's centre and extended to the edges of the viewport.
 * DoDraw paints the grid first and the axes afterward, so the axes lie over the grid lines.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Fractals.Geometry;

namespace Fractals.Drawing {
    public class CoordinateSurfaceDrawer : AbstractDrawer {
        public CoordinateSurfaceDrawer()
            : base() {
            GridPen = new Pen(Color.FromArgb(238, 238, 250)) {
                DashStyle = DashStyle.DashDot
            };
            GridStep = 10;
            DoesDrawGrid = true;

            AxesPen = new Pen(Color.FromArgb(170, 187, 187));
            AxisBigStep = 10;
            AxisSmallStep = 5;
            DoesDrawAxis = true;
        }

        public Pen GridPen { get; set; }
        public float GridStep { get; set; }
        public bool DoesDrawGrid { get; set; }

        public Pen AxesPen { get; set; }
        public float AxisBigStep { get; set; }
        public float AxisSmallStep { get; set; }
        public bool DoesDrawAxis { get; set; }

        protected override void DoDraw(Graphics g,
            PositionedObject surface,
            Viewport viewport
        ) {
            if (DoesDrawGrid) { DrawGrid(g, GridPen,  GridStep,  surface, viewport); }
            if (DoesDrawAxis) { DrawAxes(g, AxesPen,             surface, viewport); }
        }

        /// <summary>
        /// Each pair of loops starts at the centre and steps outward until it passes an edge of the
        /// viewport rectangle, so the grid lines up with the centre rather than with the viewport.
        /// For example, with centre x 5, step 10 and a rectangle from -20 to 20, the first loop
        /// draws x 5 and 15, and the second draws 5, -5 and -15. The step must be positive: with
        /// zero or a negative value, x never moves past the edge and the loop does not end.
        /// </summary>
        private static void DrawGrid(Graphics g, Pen pen, float step, PositionedObject surface, Viewport viewport) {
            for (var x = surface.Center.X; x < viewport.CircumscribedRectangle.Right; x += step) {
                g.DrawLine(
                    pen,
                    x,
                    viewport.CircumscribedRectangle.Bottom,
                    x,
                    viewport.CircumscribedRectangle.Top
                );
            }

            for (var x = surface.Center.X; x > viewport.CircumscribedRectangle.Left; x -= step) {
                g.DrawLine(
                    pen,
                    x,
                    viewport.CircumscribedRectangle.Bottom,
                    x,
                    viewport.CircumscribedRectangle.Top
                );
            }


            for (var y = surface.Center.Y; y > viewport.CircumscribedRectangle.Top; y -= step) {
                g.DrawLine(
                    pen,
                    viewport.CircumscribedRectangle.Left,
                    y,
                    viewport.CircumscribedRectangle.Right,
                    y
                );
            }

            for (var y = surface.Center.Y; y < viewport.CircumscribedRectangle.Bottom; y += step) {
                g.DrawLine(
                    pen,
                    viewport.CircumscribedRectangle.Left,
                    y,
                    viewport.CircumscribedRectangle.Right,
                    y
                );
            }
        }

        /// <summary>
        /// Viewport centre plus or minus half the size gives the same edges as
        /// CircumscribedRectangle. The horizontal and vertical axes pass through the surface
        /// centre.
        /// </summary>
        private static void DrawAxes(Graphics g, Pen pen, PositionedObject surface, Viewport viewport) {
            g.DrawLine(
                pen,
                viewport.Center.X - viewport.Size.Width / 2,
                surface.Center.Y,
                viewport.Center.X + viewport.Size.Width / 2,
                surface.Center.Y
            );

            g.DrawLine(
                pen,
                surface.Center.X,
                viewport.Center.Y - viewport.Size.Height / 2,
                surface.Center.X,
                viewport.Center.Y + viewport.Size.Height / 2
            );
        }
    }
}
