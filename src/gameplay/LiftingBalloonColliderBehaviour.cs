using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sits on a lifting balloon's collider and leads to the balloon it belongs to.
    /// </summary>
    public class LiftingBalloonColliderBehaviour : MonoBehaviour
    {
        public LiftingBalloonBehaviour liftingBalloon;
    }
}
