using System.Collections;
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
        private Sequence _sequence;
        private Coroutine _loop;

        public abstract Sequence CreateAnimationSequence();

        /// <summary>
        /// Starts the looping animation and returns the length of one loop in seconds.
        /// </summary>
        public float StartAnimationAndGetDuration()
        {
            StopAnimation();
            // On unscaled time, as the popups show while the game is paused.
            _sequence = CreateAnimationSequence().SetAutoKill(false).SetUpdate(true);
            _loop = StartCoroutine(LoopRoutine());
            return _sequence.Duration(false);
        }

        public void StopAnimation()
        {
            if (_loop != null)
            {
                StopCoroutine(_loop);
                _loop = null;
            }
            if (_sequence != null)
            {
                _sequence.Pause();
                _sequence = null;
            }
        }

        private IEnumerator LoopRoutine()
        {
            while (true)
            {
                yield return _sequence.WaitForCompletion();
                yield return null;
                _sequence.Restart();
            }
        }
    }
}
