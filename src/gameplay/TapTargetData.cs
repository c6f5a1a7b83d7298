using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// A hinge the remove-hinge boost offers as a tap target, at its world position.
    /// </summary>
    public class TapTargetData
    {
        public Vector2 position;
        public HingeData hingeData;
    }
}
