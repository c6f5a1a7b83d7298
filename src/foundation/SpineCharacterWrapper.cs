using System;
using Alsanor.Signals;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Plays animation sets and one-shot animations on a Spine character and reports the
    /// skeleton's animation events.
    /// </summary>
    public class SpineCharacterWrapper : MonoBehaviour
    {
        public readonly Signal<Spine.Event> characterAnimationEventSignal = new Signal<Spine.Event>();

        private bool _isAnimationSetInterrupted;

        public SpineCharacterAnimationSet CurrentAnimationSet { get; private set; }

        public bool IsAnimationSetInterrupted()
        {
            return _isAnimationSetInterrupted;
        }

        public void SwitchToAnimationSet(SpineCharacterAnimationSet animationSet, bool isSkippingExit = false)
        {
            throw new NotImplementedException("J21");
        }

        public void InterruptWithOneShotAnimation(string animationName)
        {
            throw new NotImplementedException("J21");
        }
    }
}
