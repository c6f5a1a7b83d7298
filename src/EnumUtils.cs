/*
 * Reads an enum type's values into a list and picks one of them at random.
 */
using System;
using System.Collections.Generic;

namespace alsanor.spiritbubbles
{
    public static class EnumUtils
    {
        public static List<T> GetValues<T>()
        {
            return new List<T>((T[])Enum.GetValues(typeof(T)));
        }

        public static T GetRandomElement<T>()
        {
            List<T> values = GetValues<T>();
            // Integer Range excludes its maximum, so every index can be drawn.
            return values[UnityEngine.Random.Range(0, values.Count)];
        }
    }
}
