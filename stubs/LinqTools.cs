// Stand-in for the LinqTools library: only the extension methods that src/ calls, handed on to
// System.Linq.
using System;
using System.Collections.Generic;
using System.Linq;

namespace LinqTools
{
    public static class LinqToolsExtensions
    {
        public static IEnumerable<TSource> OrderBy<TSource, TKey>(this IEnumerable<TSource> source, Func<TSource, TKey> keySelector, IComparer<TKey> comparer)
        {
            return Enumerable.OrderBy(source, keySelector, comparer);
        }

        public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source)
        {
            return Enumerable.ToList(source);
        }
    }
}
