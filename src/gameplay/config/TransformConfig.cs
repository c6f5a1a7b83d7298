using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// Placement of a level element relative to its engine: position, euler rotation and scale.
    /// </summary>
    [Serializable]
    public class TransformConfig
    {
        public Vector3Config pos = new Vector3Config();
        public Vector3Config rot = new Vector3Config();
        public Vector3Config scale = new Vector3Config { x = 1f, y = 1f, z = 1f };

        public void ApplyTo(Transform target)
        {
            target.localPosition = pos.ToVector3();
            target.localEulerAngles = rot.ToVector3();
            target.localScale = scale.ToVector3();
        }
    }
}
