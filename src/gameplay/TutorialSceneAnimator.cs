using System;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Plays the looping demonstration of a tutorial popup or boost description. Subclasses build
    /// one loop as a sequence.
    /// </summary>
    public abstract class TutorialSceneAnimator : MonoBehaviour
    {
        public abstract Sequence CreateAnimationSequence();

        /// <summary>
        /// Starts the looping animation and returns the length of one loop in seconds.
        /// </summary>
        public float StartAnimationAndGetDuration()
        {
            throw new NotImplementedException("J29");
        }

        public void StopAnimation()
        {
            throw new NotImplementedException("J29");
        }
    }
}
