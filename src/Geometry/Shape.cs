/*
 * A set of lines stored relative to the shape's Center. The constructor deep-copies the given
 * lines, while Lines returns the internal array, so changes made through it alter the shape.
 * AbsolutePositionedLines yields new lines offset by Center, and Scale and Rotate change only the
 * relative lines, leaving Center where it is.
 */
using System;
using System.Collections.Generic;

using Fractals.Core;

namespace Fractals.Geometry {
    public class Shape : PositionedObject {
        private readonly Line[] lines;

        public Shape(Line[] lines) {
            this.lines = lines.DeepClone();
        }

        public Line[] Lines { get { return lines; } }

        public IEnumerable<Line> AbsolutePositionedLines { get {
            foreach (var line in Lines) {
                yield return new Line(
                    Center.X + line.Start.X,
                    Center.Y + line.Start.Y,
                    Center.X + line.End.X,
                    Center.Y + line.End.Y
                );
            }
        } }
        
        public override void Scale(float scale) {
            foreach (var l in lines) {
                l.Scale(scale);
            }
        }

        public override void Rotate(float angle) {
            foreach (var l in lines) {
                l.Rotate(angle);
            }
        }

        public override Object Clone() { return new Shape(lines) { Center = Center }; }
    }
}
