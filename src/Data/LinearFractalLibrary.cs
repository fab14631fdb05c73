/*
 * Keeps a fixed catalogue of linear fractals keyed by display name and gives out copies on
 * request. Each entry is built from a base line and a Shape of line segments, all given as
 * coordinates near the origin. Every entry except "Piphagor tree" uses the horizontal base line
 * from (-1, 0) to (1, 0); that one runs vertically from (0, -0.5) to (0, 0.5). Keys lists the
 * names to offer, and Get looks one up and returns a clone, so the stored entries are not handed
 * out themselves.
 */
using System;
using System.Collections.Generic;

using Fractals.Geometry;

namespace Fractals.Data {
    /// <summary>
    /// Has no instance members; all of its state and behaviour is static, so every use goes through
    /// the class name.
    /// </summary>
    public class LinearFractalLibrary {
        /// <summary>
        /// Built once when the type is first used and shared by all callers. The collection
        /// initializer calls Add for each entry, so two entries with the same name would make type
        /// initialization throw and leave the class unusable. Each Shape copies its Line array
        /// element by element in its constructor, so the arrays written here are not kept. Lookups
        /// are case-sensitive because the dictionary uses the default string comparer, so "bush"
        /// does not find "Bush".
        /// </summary>
        private static readonly Dictionary<String, LinearFractal> fractals = new Dictionary<String, LinearFractal>() {
            {
                "Koh curve", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -1,    0,  -0.5F,  0F ),
                        new Line( -0.5F, 0F, 0F,   0.5F ),
                        new Line( 0F,    0.5F, 0.5F, 0F ),
                        new Line( 0.5F,  0F, 1F,    0F ),
                    })
                )
            },

            {
                "Tornado", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -1.4142F,  -1.4142F,  0F,      0F       ),
                        new Line( 0F,        0F,      0.7071F, -0.7071F )
                    })
                )
            },

            {
                "Multitornado", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -1.2F, -1.2F, 0F,   0F   ),
                        new Line( 0F,    0F,    0.6F, -0.6F )
                    })
                )
            },

            {
                "Vortex", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -1.732F,   -1.732F,  0F,     0F     ),
                        new Line( 0F,        0F,       0.866F, -0.866F)
                    })
                )
            },

            {
                "Bush", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.5F, 0F, 0F, 1.4F ),
                        new Line( 0F,    1.4F, 0F, 0F   ),
                    })
                )
            },

            {
                "Bush 2", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.5F, 0.5F,  0.5F,  0.5F ),
                        new Line(  0.5F, 0.5F,  0.5F,  -0.5F ),
                        new Line(  0.5F, -0.5F, -0.5F, 0.5F )
                    })
                )
            },

            {
                "Tree", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.5F, 0F, 0F, 1.2F),
                        new Line( 0F, 1.2F, 0F, 0F   ),
                    })
                )
            },

            {
                "Branch", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.5F, 0F, 1F,   0.5F ),
                        new Line( 1F,    0.5F, 0.5F, 0F ),
                    })
                )
            },

            {
                "Square", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.5F,  0.5F, -0.5F, -0.5F),
                        new Line( -0.5F, -0.5F, 0.5F,  -0.5F),
                        new Line( 0.5F,   -0.5F, 0.5F,  0.5F),
                        new Line( 0.5F,   0.5F, -0.5F,  0.5F),
                    })
                )
            },

            {
                "Dracon curve", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -1F, 1F, -0F, -0F),
                        new Line( 1F,  1F,  0F, -0F),
                    })
                )
            },

            {
                "Minkovsky curve", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -1,   0,   -0.5F, 0 ),
                        new Line( -0.5F, 0, -0.5F,  0.5F ),
                        new Line( -0.5F, 0.5F, 0,   0.5F ),
                        new Line( 0F,    0.5F, 0,   0 ),
                        new Line( 0F,    0,    0,   -0.5F ),
                        new Line( 0F,    -0.5F, 0.5F, -0.5F ),
                        new Line( 0.5F,  -0.5F, 0.5F,  0 ),
                        new Line( 0.5F,  0,   1,    0 ),
                    })
                )
            },

            {
                "Piphagor tree", new LinearFractal(
                    new Line(0F, -0.5F, 0F, 0.5F),
                    new Shape(new Line[] {
                        new Line( 0F,  0.5F, -0.4035F, 1.2120F ),
                        new Line( 0F,  0.5F, 0.2535F, 1.212F )
                    })
                )
            },

            {
                "Square curve", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.5F,  -0.5F, -0.5F,   0.5F ),
                        new Line( -0.5F,   0.5F,  0.5F,   0.5F ),
                        new Line(  0.5F,   0.5F,  0.5F,  -0.5F )
                    })
                )
            },

            {
                "Snowflake", new LinearFractal(
                    new Line(-1F, 0F, 1F, 0F),
                    new Shape(new Line[] {
                        new Line( -0.8F,  0,    0,      0.8F ),
                        new Line( 0 ,     0.8F, 0.8F,   0 ),
                        new Line( 0.8F,   0,    0,      -0.8F ),
                        new Line( 0,      -0.8F, -0.8F, 0 )
                    })
                )
            }
        };

        /// <summary>
        /// Returns the dictionary's live key collection rather than a copy; it is read-only, so
        /// calling Add or Remove on it throws NotSupportedException. The names are exactly the
        /// strings Get accepts.
        /// </summary>
        public static ICollection<String> Keys { get { return fractals.Keys; } }

        /// <summary>
        /// An unknown or misspelled name makes the indexer throw KeyNotFoundException, and a null
        /// name throws ArgumentNullException. The caller gets the object that Clone produces, never
        /// the stored entry itself.
        /// </summary>
        public static LinearFractal Get(String fractalName) {
            return (LinearFractal) fractals[fractalName].Clone();
        }
    }
}
