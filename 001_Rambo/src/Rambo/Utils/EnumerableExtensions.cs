using System;
using System.Collections.Generic;
using System.Linq;

namespace Rambo.Utils
{
    /// <summary>
    /// The least and the greatest of the values that selector takes over a non-empty sequence.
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
    }
}
