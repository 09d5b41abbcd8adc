using System;
using System.Collections.Generic;

namespace Solridex.Core
{
    /// <summary>
    /// List&lt;T&gt;'s searches for any list, such as the observable collections view models hold.
    /// </summary>
    public static class ListExtensions
    {
        /// <summary>
        /// The index of the first item that matches, or -1 when none does.
        /// </summary>
        public static int FindIndex<T>(this IList<T> list, Predicate<T> match)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (match(list[i]))
                {
                    return i;
                }
            }

            return -1;
        }
    }
}
