/*
 * Checks the fractal model and a drawer without any window. Fragments subscribes to a fractal's
 * per-fragment event, runs Calculate and returns the event arguments in the order they were
 * raised, and most tests assert on that list. Further tests show that the library hands out
 * independent copies and that the coordinate drawer paints its point only when told to.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

using Fractals.Data;
using Fractals.Drawing;
using Fractals.Geometry;
using Xunit;

namespace Fractals.Tests {
    public class RuleTests {
        [Fact]
        public void CalculateReportsEachLevelAndSkipsZeroLengthLines() {
            // Depth 0 raises no fragments at all.
            Assert.Empty(Fragments(LinearFractalLibrary.Get("Koh curve"), 0));

            var levels = Fragments(LinearFractalLibrary.Get("Koh curve"), 3).GroupBy(ea => ea.Deep);
            // Each Koh shape has four lines, so each level holds four times as many fragments as
            // the one before: 1, 4, 16.
            Assert.Equal(new[] { "1:1", "2:4", "3:16" }, levels.Select(l => l.Key + ":" + l.Count()));

            var withPoint = new LinearFractal(new Line(-1, 0, 1, 0), new Shape(new[] {
                new Line(0, 0, 0, 0),
                new Line(0, 0, 1, 0),
            }));
            // The zero-length line yields no child, so level 2 holds only the child for the unit
            // line.
            Assert.Equal(new[] { 1, 2 }, Fragments(withPoint, 2).Select(ea => ea.Deep));
        }

        [Fact]
        public void CalculateMapsTheFragmentOntoEachOfItsLines() {
            var fractal = LinearFractalLibrary.Get("Koh curve");
            // The rotation ensures the checks also hold for a fractal that is not axis-aligned.
            fractal.Rotate(1);
            var fragments = Fragments(fractal, 2);
            var first = fragments[0].Fragment.Lines;

            // Each child stands on one line of its parent, and the Koh curve runs from the start
            // to the end of its base line, through the turned and shrunk copies too.
            Assert.Equal(first.Select(l => l.Start), fragments.Skip(1).Select(ea => ea.BaseLine.Start));
            foreach (var child in fragments.Skip(1)) {
                AssertNear(child.BaseLine.Start, child.Fragment.Lines.First().Start);
                AssertNear(child.BaseLine.End, child.Fragment.Lines.Last().End);
                // Each child's first line is a quarter the length of its base line.
                AssertNear(child.BaseLine.Length / 4, child.Fragment.Lines[0].Length);
            }
        }

        [Fact]
        public void LibraryHandsOutClones() {
            // Scaling an instance from the library must not change what later calls to Get return.
            LinearFractalLibrary.Get("Koh curve").Scale(100);

            var fragment = Fragments(LinearFractalLibrary.Get("Koh curve"), 1)[0].Fragment;
            // The fresh copy still starts at (-1, 0), unscaled.
            Assert.Equal(new PointF(-1, 0), fragment.Lines[0].Start);

            // Clones keep the centre of what they copy.
            fragment.MoveTo(5, 5);
            Assert.Equal(new PointF(5, 5), ((Shape) fragment.Clone()).Center);
            var fractal = LinearFractalLibrary.Get("Koh curve");
            fractal.MoveTo(5, 5);
            Assert.Equal(new PointF(5, 5), ((LinearFractal) fractal.Clone()).Center);
        }

        [Fact]
        public void CoordinateDrawerDrawsThePointOnlyWhenAskedTo() {
            var obj = new PositionedObject(new PointF(10, 10));
            var drawer = new CoordinateDrawer { DoesDrawAxis = false, DoesDrawHint = false, PointPen = new Pen(Color.Red) };
            foreach (var drawsPoint in new[] { false, true }) {
                drawer.DoesDrawPoint = drawsPoint;
                using (var bmp = new Bitmap(20, 20))
                using (var g = Graphics.FromImage(bmp)) {
                    g.Clear(Color.White);
                    // A 20×20 viewport centred on the object puts the object at pixel (10, 10).
                    drawer.Draw(g, obj, new Viewport(new PointF(10, 10), new SizeF(20, 20)));
                    Assert.Equal(drawsPoint ? Color.Red.ToArgb() : Color.White.ToArgb(), bmp.GetPixel(10, 10).ToArgb());
                }
            }
        }

        /// <summary>
        /// The handler is attached before Calculate runs, so every raised fragment is captured.
        /// </summary>
        static List<FractalFragmentCalculatedEventArgs> Fragments(LinearFractal fractal, int deep) {
            var fragments = new List<FractalFragmentCalculatedEventArgs>();
            fractal.FractalFragmentCalculatedEvent += (sender, ea) => fragments.Add(ea);
            fractal.Calculate(deep);
            return fragments;
        }

        static void AssertNear(PointF expected, PointF actual) {
            AssertNear(expected.X, actual.X);
            AssertNear(expected.Y, actual.Y);
        }

        static void AssertNear(float expected, float actual) {
            // The 1e-4 tolerance allows for float rounding after rotating and scaling.
            Assert.InRange(actual, expected - 1e-4, expected + 1e-4);
        }
    }
}
