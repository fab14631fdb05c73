/*
 * Draws a linear fractal by listening to the fragments it reports while calculating, and skips any
 * object that is not a LinearFractal. DoDraw attaches a handler to the fractal's event, runs
 * Calculate to FractalDeep, then detaches it. Each reported fragment is drawn with a colour scaled
 * by its depth.
 */
using System.Drawing;
using System.Drawing.Drawing2D;

using Fractals.Geometry;

namespace Fractals.Drawing {
    public class LinearFractalDrawer : AbstractDrawer {
        public LinearFractalDrawer()
            : base() {
            FractalDeep = 5;
            FractalPen = new Pen(Color.Black);

            BaseLinePen = new Pen(Color.Gray) {
                DashStyle = DashStyle.Dot
            };
            DoesDrawBaseLines = true;

            DoesDrawDeepestFragmentsOnly = false;
        }

        public int FractalDeep { get; set; }
        public Pen FractalPen { get; set; }

        public Pen BaseLinePen { get; set; }
        public bool DoesDrawBaseLines { get; set; }

        public bool DoesDrawDeepestFragmentsOnly { get; set; }

        protected override void DoDraw(Graphics g, PositionedObject obj, Viewport viewport) {
            var fractal = obj as LinearFractal;
            if (fractal == null) { return; }

            FractalFragmentCalculatedHandler handler = 
                (LinearFractal sender, FractalFragmentCalculatedEventArgs ea) => 
                    DrawFragment(g, viewport, ea.BaseLine, ea.Fragment, ea.Deep);

            fractal.FractalFragmentCalculatedEvent += handler;

            fractal.Calculate(FractalDeep);

            fractal.FractalFragmentCalculatedEvent -= handler;
        }

        /// <summary>
        /// Each channel of FractalPen is divided by FractalDeep in integer arithmetic and
        /// multiplied by the depth, so deeper fragments come closer to the pen colour; for R 200
        /// and FractalDeep 5, depth 3 gives 120. FractalDeep must not be zero, and keeping depths
        /// at or below FractalDeep keeps each channel within 0 to 255.
        /// </summary>
        private void DrawFragment(Graphics g, Viewport viewport, Line baseLine, Shape shape, int deep) {
            if (DoesDrawDeepestFragmentsOnly && deep != FractalDeep) { return; }

            var red = FractalPen.Color.R / FractalDeep;
            var green = FractalPen.Color.G / FractalDeep;
            var blue = FractalPen.Color.B / FractalDeep;

            using (var fragmentPen = new Pen(Color.FromArgb(red * deep, green * deep, blue * deep))) {
                var shapeDrawer = new ShapeDrawer();
                // The drawer's default pen is replaced at once, so it is released here.
                shapeDrawer.LinesPen.Dispose();
                shapeDrawer.LinesPen = fragmentPen;

                if (DoesDrawBaseLines) {
                    g.DrawLine(BaseLinePen, baseLine.Start, baseLine.End);
                }
                shapeDrawer.Draw(g, shape, viewport);
            }
        }
    }
}
