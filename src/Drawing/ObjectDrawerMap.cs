/*
 * Keeps at most one drawer per positioned object, letting callers set, replace, look up and remove
 * the drawer for an object.
 */
using System;
using System.Collections.Generic;

using Fractals.Core;
using Fractals.Geometry;

namespace Fractals.Drawing {
    public class ObjectDrawerMap {
        private readonly Dictionary<PositionedObject, AbstractDrawer> map = new Dictionary<PositionedObject, AbstractDrawer>();

        public Dictionary<PositionedObject, AbstractDrawer>.KeyCollection Keys {
            get { return map.Keys; }
        }

        public AbstractDrawer this[PositionedObject obj] {
            // An object that was never Set gives null.
            get { return map.GetValueOrDefault(obj); }
        }

        /// <summary>
        /// Both arguments are required. Setting an object that is already present replaces its
        /// drawer instead of throwing, as Dictionary.Add would.
        /// </summary>
        public void Set(PositionedObject obj, AbstractDrawer drawer) {
            if (obj == null || drawer == null) {
                throw new NullReferenceException();
            }

            if (map.ContainsKey(obj)) {
                map[obj] = drawer;
            } else {
                map.Add(obj, drawer);
            }
        }

        /// <summary>
        /// Removing an object that is not present does nothing.
        /// </summary>
        public void Remove(PositionedObject obj) {
            map.Remove(obj);
        }

        public bool Contains(PositionedObject obj) { 
            return map.ContainsKey(obj);
        }
    }
}
