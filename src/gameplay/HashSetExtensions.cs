using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    public static class HashSetExtensions
    {
        /// <summary>
        /// Some element of a non-empty set, the first the set enumerates.
        /// </summary>
        public static T GetElement<T>(this HashSet<T> set)
        {
            foreach (T element in set)
            {
                return element;
            }
            throw new UnityException("The set is empty");
        }

        /// <summary>
        /// A random element of a non-empty set.
        /// </summary>
        public static T RandomElement<T>(this HashSet<T> set)
        {
            int index = Random.Range(0, set.Count);
            foreach (T element in set)
            {
                if (index == 0)
                {
                    return element;
                }
                index--;
            }
            throw new UnityException("The set is empty");
        }
    }
}
