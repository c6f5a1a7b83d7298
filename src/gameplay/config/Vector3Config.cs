/*
 * Serializable x, y, z triple; ToVector3 turns it into a UnityEngine Vector3, and every part
 * defaults to 0.
 */
using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
    [Serializable]
    public class Vector3Config
    {
        public float x;
        public float y;
        public float z;

        public Vector3 ToVector3()
        {
            return new Vector3(x, y, z);
        }
    }
}
