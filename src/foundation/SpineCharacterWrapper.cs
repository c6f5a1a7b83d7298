/*
 * Drives track 0 of a Spine skeleton as a small state machine. Switching sets may first play the
 * old set's outro, and the Complete callback then chains an outro into the new set's start, and an
 * intro or a one-shot into the loop. The name of the last started animation is kept, so
 * completions of other animations are ignored. Skeleton events are forwarded unchanged through a
 * signal.
 */
using Alsanor.Signals;
using Spine;
using Spine.Unity;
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

        public SkeletonAnimation skeletonAnimation;

        private bool _isAnimationSetInterrupted;
        private string _playingAnimation;

        public SpineCharacterAnimationSet CurrentAnimationSet { get; private set; }

        public bool IsAnimationSetInterrupted()
        {
            return _isAnimationSetInterrupted;
        }

        /// <summary>
        /// With isSkippingExit the new set starts at once. Otherwise, when the old set has an
        /// outro, the new set only begins after that outro completes, through HandleComplete.
        /// </summary>
        public void SwitchToAnimationSet(SpineCharacterAnimationSet animationSet, bool isSkippingExit = false)
        {
            SpineCharacterAnimationSet previousSet = CurrentAnimationSet;
            CurrentAnimationSet = animationSet;
            _isAnimationSetInterrupted = false;
            if (!isSkippingExit && previousSet != null && previousSet.outAnimation != null)
            {
                Play(previousSet.outAnimation, false);
            }
            else
            {
                PlaySetStart();
            }
        }

        public void InterruptWithOneShotAnimation(string animationName)
        {
            // The flag sends the next completion of this one-shot to the set's loop rather than to
            // the set's start.
            _isAnimationSetInterrupted = true;
            Play(animationName, false);
        }

        private void Awake()
        {
            skeletonAnimation.AnimationState.Complete += HandleComplete;
            skeletonAnimation.AnimationState.Event += HandleEvent;
        }

        private void Play(string animationName, bool isLooping)
        {
            _playingAnimation = animationName;
            skeletonAnimation.AnimationState.SetAnimation(0, animationName, isLooping);
        }

        private void PlaySetStart()
        {
            if (CurrentAnimationSet.inAnimation != null)
            {
                Play(CurrentAnimationSet.inAnimation, false);
            }
            else if (CurrentAnimationSet.loopAnimation != null)
            {
                Play(CurrentAnimationSet.loopAnimation, true);
            }
        }

        /// <summary>
        /// An exit leads into the current set's start, an intro or an interruption into its loop.
        /// </summary>
        private void HandleComplete(TrackEntry entry)
        {
            // A completion of any animation other than the last one started is dropped, and so is
            // any completion that arrives before a set has been chosen.
            if (entry.AnimationName != _playingAnimation || CurrentAnimationSet == null)
            {
                return;
            }
            bool wasInterruption = _isAnimationSetInterrupted;
            _isAnimationSetInterrupted = false;
            // Trace: an outro completes with no interruption and its name differs from the new
            // intro, so the new set starts. When the intro itself completes, or a one-shot does,
            // control falls to the loop branch instead.
            if (!wasInterruption && entry.AnimationName != CurrentAnimationSet.inAnimation)
            {
                PlaySetStart();
            }
            else if (CurrentAnimationSet.loopAnimation != null)
            {
                Play(CurrentAnimationSet.loopAnimation, true);
            }
        }

        private void HandleEvent(TrackEntry entry, Spine.Event e)
        {
            characterAnimationEventSignal.Dispatch(e);
        }
    }
}
