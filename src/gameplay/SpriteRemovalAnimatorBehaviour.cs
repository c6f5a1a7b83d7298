using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Plays the removal animation of a level element's sprite.
    /// </summary>
    public class SpriteRemovalAnimatorBehaviour : MonoBehaviour
    {
        public void PlayRemovalAnimation(SpriteRenderer spriteRenderer)
        {
            throw new NotImplementedException("J25");
        }
    }
}
