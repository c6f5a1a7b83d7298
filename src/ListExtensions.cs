using System.Collections.Generic;

namespace alsanor.spiritbubbles
{
    public static class ListExtensions
    {
        /// <summary>
        /// A random element of a non-empty list.
        /// </summary>
        public static T Any<T>(this List<T> list)
        {
            return list[UnityEngine.Random.Range(0, list.Count)];
        }
    }
}
