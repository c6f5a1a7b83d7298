using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The burning effect a fire bomb leaves on a bubble; the bubble holds it until it is removed.
    /// </summary>
    public class FireBombBurningEffectBehaviour : MonoBehaviour
    {
    }
}
