/*
 * Tests one shared main window by driving it as a user would and checking the pixels it draws. The
 * window is built once, after the program's non-public static Init is run through reflection, and
 * every test shares it. Each test must therefore put back whatever it changes: colour, drag
 * position, window size, check boxes. Clicks and mouse moves reach the controls by calling their
 * non-public On* handlers through reflection. Render draws the canvas objects into a bitmap, and
 * Bounds and DarkPixels find exact colours or dark text in it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using Fractals.Geometry;
using Fractals.Windows;
using Fractals.Windows.Controls;
using Xunit;

namespace Fractals.Tests {
    /// <summary>
    /// Drives the one MainForm of this process the way a user does, after Program's own Init has
    /// registered "Space", and reads the picture its canvas draws.
    /// </summary>
    public class JobTests {
        /// <summary>
        /// Bounds compares exact ARGB values, so these must match to the unit; the deeper depth-2
        /// level is expected at 254, not 255.
        /// </summary>
        static readonly Color Green1Of2 = Color.FromArgb(0, 127, 0);
        static readonly Color Green2Of2 = Color.FromArgb(0, 254, 0);
        static readonly Color GridColor = Color.FromArgb(238, 238, 250);
        static readonly Color SurfaceAxesColor = Color.FromArgb(170, 187, 187);
        static readonly Color CrosshairColor = Color.FromArgb(170, 170, 255);

        /// <summary>
        /// Built once when the class is first used, so every test instance works on this same
        /// window.
        /// </summary>
        static readonly MainForm Form = CreateForm();
        /// <summary>
        /// Found by name on each access rather than cached.
        /// </summary>
        static ViewportCanvas Canvas { get { return Find<ViewportCanvas>("canvas"); } }

        public JobTests() {
            // Each test starts from a freshly built "Piphagor tree" at depth 2, as at start.
            Select("Piphagor tree");
        }

        [Fact]
        public void StartDrawsPiphagorTreeGridAndMouseCrosshair() {
            Assert.Equal("Piphagor tree", Find<ComboBox>("fractalsComboBox").SelectedItem);
            Assert.Equal(2, Find<TrackBar>("fractalDeepSlider").Value);

            // A move with no button sets the cursor coordinate that the crosshair and its label
            // follow.
            MouseEvent("OnMouseMove", MouseButtons.None, new Point(100, 50));
            // An object with no drawer is skipped, and the rest is still drawn.
            var undrawn = new PositionedObject();
            Canvas.Objects.Add(undrawn);
            Bitmap bmp;
            // The finally removes the object even if drawing throws, so later tests never see it.
            try { bmp = Render(); } finally { Canvas.Objects.Remove(undrawn); }

            Assert.False(Bounds(bmp, Green1Of2).IsEmpty);
            Assert.False(Bounds(bmp, Green2Of2).IsEmpty);
            Assert.False(Bounds(bmp, GridColor).IsEmpty);
            Assert.False(Bounds(bmp, SurfaceAxesColor).IsEmpty);
            // The crosshair runs through the mouse across the whole view, with its label beside it.
            var vertical = Bounds(bmp, CrosshairColor, new Rectangle(90, 100, 20, bmp.Height - 100));
            var horizontal = Bounds(bmp, CrosshairColor, new Rectangle(150, 40, bmp.Width - 150, 20));
            // X = 100 with width 1 means a one-pixel vertical line through the mouse x; Y = 50
            // with height 1 means the same for the mouse y.
            Assert.Equal(new[] { 100, 1, 50, 1 }, new[] { vertical.X, vertical.Width, horizontal.Y, horizontal.Height });
            Assert.True(DarkPixels(bmp, new Rectangle(110, 58, 40, 14)) > 10, "the (x,y) label is drawn");
        }

        [Fact]
        public void ChoosingAFractalDrawsItScaledBy100AndTurnedByPi() {
            var names = Find<ComboBox>("fractalsComboBox").Items.Cast<string>().ToArray();
            Assert.Equal(new[] {
                "Branch", "Bush", "Bush 2", "Dracon curve", "Koh curve", "Minkovsky curve", "Multitornado",
                "Piphagor tree", "Snowflake", "Square", "Square curve", "Tornado", "Tree", "Vortex"
            }, names);

            // At depth 1 the single level is drawn in the full colour, 255.
            Select("Koh curve");
            Find<TrackBar>("fractalDeepSlider").Value = 1;
            var bmp = Render();

            // The Koh curve's apex (0, 0.5) lands at (0, -50): 50 pixels above the centre.
            var green = Bounds(bmp, Color.FromArgb(0, 255, 0));
            var center = new Point(bmp.Width / 2, bmp.Height / 2);
            // The tolerances of about one pixel allow for rounding when float coordinates become
            // pixels.
            Assert.InRange(green.Top, center.Y - 51, center.Y - 49);
            Assert.InRange(green.Bottom, center.Y - 1, center.Y + 2);
            // The base runs from x = -1 to 1, so at scale 100 it spans about 200 pixels.
            Assert.InRange(green.Width, 199, 202);
        }

        [Fact]
        public void DeepSliderDrawsEachLevelAStepNearerTheFractalColour() {
            Find<TrackBar>("fractalDeepSlider").Value = 3;
            var bmp = Render();

            // At depth 3 the levels take 1/3, 2/3 and 3/3 of 255, which gives 85, 170 and 255.
            foreach (var green in new[] { 85, 170, 255 }) {
                Assert.False(Bounds(bmp, Color.FromArgb(0, green, 0)).IsEmpty, "level colour " + green);
            }
            // The depth-2 shade is absent, showing that the level shades depend on the depth.
            Assert.True(Bounds(bmp, Green2Of2).IsEmpty);
        }

        [Fact]
        public void CheckBoxesSwitchTheirPartOfThePictureOffAndOn() {
            MouseEvent("OnMouseMove", MouseButtons.None, new Point(100, 50));
            // Each check box is paired with a colour that only its part of the picture uses; the
            // first click hides that colour and the second brings it back.
            var parts = new[] {
                Tuple.Create("drawBaseLinesCheckBox", Color.Gray),
                Tuple.Create("drawDeepestOnlyCheckBox", Green1Of2),
                Tuple.Create("drawCoordinateSurfaceCheckBox", GridColor),
                Tuple.Create("drawMouseCoordinateCheckBox", CrosshairColor),
            };
            foreach (var part in parts) {
                var checkBox = Find<CheckBox>(part.Item1);

                Invoke(checkBox, "OnClick", EventArgs.Empty);
                var off = Render();
                Assert.True(Bounds(off, part.Item2).IsEmpty, part.Item1 + " switches off");
                // The deepest level is still drawn, so only the switched part disappeared.
                Assert.False(Bounds(off, Green2Of2).IsEmpty);

                // The second click restores the box, so later parts and later tests start from the
                // default state.
                Invoke(checkBox, "OnClick", EventArgs.Empty);
                Assert.False(Bounds(Render(), part.Item2).IsEmpty, part.Item1 + " switches on");
            }
        }

        [Fact]
        public void ColorButtonMakesTheDialogsChoiceTheFractalColour() {
            ChooseColor(Color.FromArgb(255, 0, 0));
            var bmp = Render();
            // Green is restored before the asserts run, so a failing assert cannot leave a red
            // fractal for other tests.
            ChooseColor(Color.FromArgb(0, 255, 0));

            // The deepest level shows as 254 red, just as it shows as 254 green by default.
            Assert.False(Bounds(bmp, Color.FromArgb(254, 0, 0)).IsEmpty);
            Assert.True(Bounds(bmp, Green2Of2).IsEmpty);
        }

        [Fact]
        public void LeftDragPansTheViewPastHalfItsWidth() {
            // The view moves 20 units past half its width right, so the tree's right half, which
            // reaches x = 98, now sits at the left edge.
            var start = new Point(400, 300);
            // With an 800-wide view this gives 400 - 400 - 20 = -20, a drag 420 pixels to the
            // left.
            var end = new Point(start.X - (int) Canvas.Viewport.Size.Width / 2 - 20, start.Y);
            Drag(MouseButtons.Left, start, end, 1);
            var bmp = Render();
            // Dragging back undoes the pan for the following tests.
            Drag(MouseButtons.Left, end, start, 1);

            Assert.False(Bounds(bmp, GridColor).IsEmpty);
            Assert.False(Bounds(bmp, SurfaceAxesColor).IsEmpty);
            Assert.InRange(Bounds(bmp, Green2Of2).Right, 1, 100);
        }

        [Fact]
        public void RightDragRotatesAndMiddleDragScalesTheFractal() {
            var before = Bounds(Render(), Green2Of2);
            // At the start the whole tree lies above the vertical centre.
            Assert.True(before.Bottom < Canvas.Viewport.Size.Height / 2);

            // 157 pixels up turn the fractal by about pi, so the tree now hangs below the centre.
            Drag(MouseButtons.Right, new Point(300, 400), new Point(300, 243), 1);
            var rotated = Bounds(Render(), Green2Of2);
            Assert.True(rotated.Top > Canvas.Viewport.Size.Height / 2);

            // Ten upward steps enlarge it by 1.05 each, 1.63 times in all.
            Drag(MouseButtons.Middle, new Point(300, 400), new Point(300, 300), 10);
            var scaled = Bounds(Render(), Green2Of2);
            Assert.InRange(scaled.Height, rotated.Height * 1.55, rotated.Height * 1.7);
        }

        [Fact]
        public void ResizingTheWindowResizesTheViewportOneUnitToAPixel() {
            var size = Form.Size;
            var canvasSize = Canvas.Size;
            Form.Size = new Size(size.Width - 300, size.Height - 200);
            // The viewport size is read before the window is restored.
            var viewport = Canvas.Viewport.Size;
            // The canvas's top-left pixel gives the coordinate of the view's corner.
            MouseEvent("OnMouseMove", MouseButtons.None, new Point(0, 0));
            var corner = Canvas.CursorCoordinate.Center;
            Form.Size = size;

            Assert.Equal(new SizeF(canvasSize.Width - 300, canvasSize.Height - 200), viewport);
            // The corner lying at minus half the size on both axes shows the view is centred on
            // the origin.
            Assert.Equal(new PointF(-viewport.Width / 2, -viewport.Height / 2), corner);
        }

        [Fact]
        public void DrawingAfterACollectionKeepsTheBackgroundWhiteAndTheLabelBlack() {
            GC.Collect();
            GC.WaitForPendingFinalizers();
            // Brushes made now take the memory of any brush that the collection freed.
            var brushes = Enumerable.Range(0, 100).Select(i => new SolidBrush(Color.FromArgb(0, 255, 0))).ToList();

            MouseEvent("OnMouseMove", MouseButtons.None, new Point(100, 50));
            var bmp = Render();
            GC.KeepAlive(brushes);

            // The white bounds span the whole bitmap, so white reaches all four edges.
            Assert.Equal(new Rectangle(Point.Empty, bmp.Size), Bounds(bmp, Color.White));
            Assert.True(DarkPixels(bmp, new Rectangle(110, 58, 40, 14)) > 10, "the (x,y) label is drawn");
        }

        /// <summary>
        /// Init must run before MainForm is constructed.
        /// </summary>
        static MainForm CreateForm() {
            typeof(MainForm).Assembly.GetType("Fractals.Windows.Program")
                .GetMethod("Init", BindingFlags.NonPublic | BindingFlags.Static)
                .Invoke(null, null);
            return new MainForm();
        }

        static T Find<T>(string name) where T : Control {
            // Searches nested controls too; Single throws when no control or more than one has the
            // name.
            return (T) Form.Controls.Find(name, true).Single();
        }

        static void Select(string name) {
            // Choosing another name first makes the combo box raise its change even when the name
            // is already chosen.
            var comboBox = Find<ComboBox>("fractalsComboBox");
            // For example, with 14 items and "Vortex" at index 13, this selects (13 + 1) % 14 = 0
            // before "Vortex" is chosen again.
            comboBox.SelectedIndex = (comboBox.Items.IndexOf(name) + 1) % comboBox.Items.Count;
            comboBox.SelectedItem = name;
        }

        static void ChooseColor(Color color) {
            // The user picks the colour while the dialog is open and presses OK.
            var dialog = (ColorDialog) typeof(MainForm)
                .GetField("colorDialog", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Form);
            // A Windows Forms timer ticks on the UI thread, so it keeps running while the modal
            // dialog runs its own message loop.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) => {
                // Until a visible form other than the main one appears, the tick returns and the
                // timer keeps going.
                var dialogForm = Application.OpenForms.Cast<Form>().LastOrDefault(f => f != Form && f.Visible);
                if (dialogForm == null) { return; }
                timer.Stop();
                dialog.Color = color;
                dialogForm.DialogResult = DialogResult.OK;
            };
            timer.Start();
            // Blocks until the dialog closes, so the timer is disposed only after the choice is
            // made.
            Invoke(Find<Button>("fractalColorButton"), "OnClick", EventArgs.Empty);
            timer.Dispose();
        }

        /// <summary>
        /// Sends a button down at from, then steps moves at evenly spaced points, the last one
        /// exactly at to, then a button up. For example, 10 steps from y 400 to 300 move through
        /// 390, 380 and so on down to 300.
        /// </summary>
        static void Drag(MouseButtons button, Point from, Point to, int steps) {
            MouseEvent("OnMouseDown", button, from);
            for (var i = 1; i <= steps; i++) {
                MouseEvent("OnMouseMove", button, new Point(
                    from.X + (to.X - from.X) * i / steps,
                    from.Y + (to.Y - from.Y) * i / steps));
            }
            MouseEvent("OnMouseUp", button, to);
        }

        static void MouseEvent(string method, MouseButtons button, Point location) {
            // The event reports one click and no wheel movement.
            Invoke(Canvas, method, new MouseEventArgs(button, 1, location.X, location.Y, 0));
        }

        static void Invoke(Control control, string method, EventArgs args) {
            // Looks up the handler by the runtime type of args, so MouseEventArgs selects the On*
            // overload that takes MouseEventArgs, and EventArgs selects the one that takes
            // EventArgs.
            control.GetType()
                .GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance, null, new[] { args.GetType() }, null)
                .Invoke(control, new object[] { args });
        }

        static Bitmap Render() {
            var viewport = Canvas.Viewport;
            // The float viewport size is truncated to whole pixels.
            var bmp = new Bitmap((int) viewport.Size.Width, (int) viewport.Size.Height);
            using (var g = Graphics.FromImage(bmp)) {
                // Uses the canvas's own drawer and objects directly, so no window painting is
                // involved.
                Canvas.ObjectsDrawer.Draw(g, viewport, Canvas.Objects);
            }
            return bmp;
        }

        /// <summary>
        /// The smallest rectangle holding every pixel of exactly this colour; empty when none has it.
        /// </summary>
        static Rectangle Bounds(Bitmap bmp, Color color) {
            return Bounds(bmp, color, new Rectangle(Point.Empty, bmp.Size));
        }

        static Rectangle Bounds(Bitmap bmp, Color color, Rectangle area) {
            // Left and top start at their largest value and right and bottom at -1; right still
            // below 0 afterwards means no pixel matched.
            int left = int.MaxValue, top = int.MaxValue, right = -1, bottom = -1;
            for (var x = area.Left; x < area.Right; x++) {
                for (var y = area.Top; y < area.Bottom; y++) {
                    // ToArgb compares alpha too, so the pixel must match exactly.
                    if (bmp.GetPixel(x, y).ToArgb() != color.ToArgb()) { continue; }
                    left = Math.Min(left, x);
                    top = Math.Min(top, y);
                    right = Math.Max(right, x);
                    bottom = Math.Max(bottom, y);
                }
            }
            // The +1 makes the edges exclusive: a single match at (100, 50) gives Rectangle(100,
            // 50, 1, 1).
            return right < 0 ? Rectangle.Empty : Rectangle.FromLTRB(left, top, right + 1, bottom + 1);
        }

        static int DarkPixels(Bitmap bmp, Rectangle area) {
            var count = 0;
            for (var x = area.Left; x < area.Right; x++) {
                for (var y = area.Top; y < area.Bottom; y++) {
                    // GetBrightness is the HSL lightness from 0 to 1; below 0.3 counts as text
                    // ink.
                    if (bmp.GetPixel(x, y).GetBrightness() < 0.3) { count++; }
                }
            }
            return count;
        }
    }
}
