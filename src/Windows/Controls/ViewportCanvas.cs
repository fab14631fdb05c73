/*
 * A panel that shows positioned objects through a movable viewport and lets the mouse pan the view
 * and rotate or scale the fractal. Painting and qualifying mouse moves redraw everything through
 * DrawObjects. Mouse down starts a drag and mouse up ends it. During a drag, each move uses the
 * distance since the previous move event, because mouseDownPoint is reset after every move.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using Fractals.Geometry;
using Fractals.Drawing;

namespace Fractals.Windows.Controls {
    public class ViewportCanvas : Panel {
        public ViewportCanvas() {
            Paint += (sender, args) => DrawObjects();
            MouseMove += canvas_MouseMove;
            MouseDown += canvas_MouseDown;
            MouseUp += canvas_MouseUp;
            Resize += canvas_Resize;
        }

        public Viewport Viewport { get; set; }
        public PositionedObjectsCollection Objects { get; set; }
        public PositionedObject CursorCoordinate { get; set; }
        public LinearFractal Fractal { get; set; }
        public ObjectsCollectionDrawer ObjectsDrawer { get; set; }
            
        public void DrawObjects() {
            if (Viewport == null || Objects == null || ObjectsDrawer == null) { return; }

            // The isDrawing flag drops a redraw requested while one is already running instead of
            // nesting it.
            if (isDrawing) { return; }
            isDrawing = true;

            using (var g = this.CreateGraphics()) {
                g.DoubleBufferedDraw(
                    Width,
                    Height,
                    (Graphics graphics) => ObjectsDrawer.Draw(graphics, Viewport, Objects)
                );
            }
            
            isDrawing = false;
        }

        private bool mouseDrag = false;
        private Point mouseDownPoint;

        private bool isDrawing = false;

        private void canvas_MouseMove(object sender, MouseEventArgs e) {
            if (Viewport == null || Objects == null || ObjectsDrawer == null) { return; }

            if (mouseDrag) {
                if (e.Button == MouseButtons.Left) {
                    this.Cursor = Cursors.NoMove2D;
                    // The viewport moves by the negated pointer delta, so moving the mouse 10
                    // pixels right shifts the viewport 10 left and the picture follows the
                    // pointer.
                    Viewport.Move(mouseDownPoint.X - e.Location.X, mouseDownPoint.Y - e.Location.Y);
                }

                if (e.Button == MouseButtons.Right) {
                    // Dragging up 25 pixels between events rotates by 0.5.
                    Fractal.Rotate((mouseDownPoint.Y - e.Location.Y) / 50.0F);
                }

                if (e.Button == MouseButtons.Middle) {
                    var dy = mouseDownPoint.Y - e.Location.Y;

                    // Each move scales by a fixed step whatever the distance: moving up gives
                    // 1.05, moving down gives 0.95, and no vertical movement leaves the factor at
                    // 0.
                    var scale = 0F;
                    if (dy > 0) {
                        scale = 1.05F;
                    } else if (dy < 0) {
                        scale = 0.95F;
                    }

                    Fractal.Scale(scale);
                }

                mouseDownPoint = e.Location;
            }

            // Converts the pixel position to viewport coordinates by adding the rectangle's
            // top-left corner.
            CursorCoordinate.MoveTo(Viewport.CircumscribedRectangle.Left + e.Location.X, Viewport.CircumscribedRectangle.Top + e.Location.Y);

            if (mouseDrag || ObjectsDrawer.Drawers[CursorCoordinate].IsVisible) {
                DrawObjects();
            }
        }

        private void canvas_MouseDown(object sender, MouseEventArgs e) {
            mouseDrag = true;
            mouseDownPoint = e.Location;
        }

        private void canvas_MouseUp(object sender, MouseEventArgs e) {
            mouseDrag = false;
            this.Cursor = Cursors.Default;
        }

        private void canvas_Resize(object sender, EventArgs e) {
            if (Viewport == null || Objects == null || ObjectsDrawer == null) { return; }
            Viewport.Size = this.Size;
            DrawObjects();
        }
    }
}
