/*
 * Lets a sequence of strings be joined fluently, as values.Join(", "), in place of string.Join.
 */
using System.Collections.Generic;

namespace FENDALIO.Utilities.Helper
{
    public static class StringEnumerableExtensions
    {
        public static string Join(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
