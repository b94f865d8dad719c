using System;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Utils
{
    /// <summary>
    /// The least and the greatest of the values that selector takes over a non-empty sequence, and the
    /// item of an array at an index or its last.
    /// </summary>
    public static class EnumerableExtensions
    {
        public static float SelectMin<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            return source.Select(selector).Min();
        }

        public static float SelectMax<T>(this IEnumerable<T> source, Func<T, float> selector)
        {
            return source.Select(selector).Max();
        }

        /// <summary>
        /// The item at index, or the last one when the index is past the end (levels, rewards and colours
        /// whose last entry holds for every higher index).
        /// </summary>
        public static T GetByIndexOrLast<T>(this T[] array, int index)
        {
            return array[Math.Min(index, array.Length - 1)];
        }
    }
}
