/*
 * Returns a new array holding each element's Clone result, cast back to the element type.
 */
using System;
using System.Linq;

namespace Fractals.Core {
    public static class ArrayExtensions {
        public static T[] DeepClone<T>(this T[] arr) where T : ICloneable {
            return (
                from item in arr
                select (T) item.Clone()
            ).ToArray();
        }
    }
}
