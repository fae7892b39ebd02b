using System;
using System.Collections.Generic;
using System.Linq;

namespace Common.util
{
    public class ListUtil
    {
        private static readonly Random random = new Random();

        /// <summary>
        /// count items drawn at random from the list, each at most once; the whole list (shuffled)
        /// when it holds no more than count items.
        /// </summary>
        public static List<T> GetRandomList<T>(List<T> list, int count)
        {
            if (list == null)
            {
                return new List<T>();
            }
            lock (random)
            {
                return list.OrderBy(x => random.Next()).Take(Math.Max(count, 0)).ToList();
            }
        }
    }
}
