using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// The pigeon house's look: the ropes to its support bubbles and its shake.
    /// </summary>
    public class PigeonHouseVisualBehaviour : MonoBehaviour
    {
        public void SetRopeVisible(PigeonHouseBubblePosition position, bool isVisible)
        {
            throw new NotImplementedException("J24");
        }

        public void ParentRopeTo(PigeonHouseBubblePosition position, Transform parent)
        {
            throw new NotImplementedException("J24");
        }

        public void PlayShake()
        {
            throw new NotImplementedException("J24");
        }

        public void PlayFadeOutRope(PigeonHouseBubblePosition position)
        {
            throw new NotImplementedException("J24");
        }
    }
}
