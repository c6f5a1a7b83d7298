using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The fire bomb part of the power-ups: the burning effects it leaves on bubbles.
    /// </summary>
    public class FireBombSubEngine : MonoBehaviour
    {
        public void RemoveBurningEffectFromBubble(FireBombBurningEffectBehaviour burningEffect)
        {
            Destroy(burningEffect.gameObject);
        }
    }
}
