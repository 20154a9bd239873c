using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalbeNex.Common
{
    /// <summary>
    /// Copies of lists whose items clone themselves.
    /// </summary>
    public static class Cloneable<T> where T : ICloneable
    {
        /// <summary>
        /// Clones every item, so changing a copy leaves the original items as they were.
        /// </summary>
        public static IEnumerable<T> CloneList(IEnumerable<T> list)
        {
            return list.Select(item => (T)item.Clone());
        }
    }
}
