/*
 * Animates a modal dialog's canvas group with DOTween: ModalSceneRoot starts the four routines,
 * and each one builds a new sequence through an overridable factory method and yields until that
 * sequence completes. Every sequence uses SetUpdate(true), so it runs on unscaled time and still
 * plays while the game is paused. Suspend and resume only fade and toggle input, without scaling.
 * The non-generic class reports Dismiss() as Ok and the back key as Cancel.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Modal dialog whose transitions are DOTween sequences on its canvas group. Subclasses extend
    /// or replace the sequences. DidAppear turns true once the open sequence has finished.
    /// </summary>
    public class AnimatedModalSceneRoot<TUserAction> : ModalSceneRoot<TUserAction>, IAnimationStatusReporter
    {
        private const float OPEN_DURATION = 0.2f;
        private const float CLOSE_DURATION = 0.2f;
        private const float SUSPEND_DURATION = 0.1f;

        public CanvasGroup canvasGroup;

        public bool DidAppear { get; private set; }

        protected virtual Sequence CreateOpenSequence()
        {
            // From() makes the fade start at alpha 0 and the scale start at 0.8, and both end at
            // the current values; the open sound plays at time zero.
            return DOTween.Sequence()
                .SetUpdate(true)
                .Insert(0f, canvasGroup.DOFade(0f, OPEN_DURATION).From())
                .Insert(0f, canvasGroup.transform.DOScale(0.8f, OPEN_DURATION).From().SetEase(Ease.OutBack))
                .InsertCallback(0f, () => AudioEngine.Instance.PlaySFX(Sounds.UI.MENU_OPEN, false, 0, 1f, 1f));
        }

        protected virtual Sequence CreateCloseSequence()
        {
            // Uses the same 0.2 s fade and shrink as opening, but played forward from the current
            // values.
            return DOTween.Sequence()
                .SetUpdate(true)
                .Insert(0f, canvasGroup.DOFade(0f, CLOSE_DURATION))
                .Insert(0f, canvasGroup.transform.DOScale(0.8f, CLOSE_DURATION));
        }

        protected virtual Sequence CreateSuspendSequence()
        {
            return DOTween.Sequence()
                .SetUpdate(true)
                .Insert(0f, canvasGroup.DOFade(0f, SUSPEND_DURATION))
                .InsertCallback(0f, () =>
                {
                    // Input is cut at time zero, so taps cannot reach the dialog while it fades
                    // out.
                    canvasGroup.interactable = false;
                    canvasGroup.blocksRaycasts = false;
                });
        }

        protected virtual Sequence CreateResumeSequence()
        {
            return DOTween.Sequence()
                .SetUpdate(true)
                .Insert(0f, canvasGroup.DOFade(1f, SUSPEND_DURATION))
                .InsertCallback(SUSPEND_DURATION, () =>
                {
                    // Input comes back only at SUSPEND_DURATION, once the fade-in has finished.
                    canvasGroup.interactable = true;
                    canvasGroup.blocksRaycasts = true;
                });
        }

        protected override IEnumerator OpenRoutine()
        {
            // Cleared first, so DidAppear reads false for the whole open transition, even on a
            // reopen.
            DidAppear = false;
            yield return CreateOpenSequence().WaitForCompletion();
            DidAppear = true;
        }

        protected override IEnumerator SuspendRoutine()
        {
            yield return CreateSuspendSequence().WaitForCompletion();
        }

        protected override IEnumerator ResumeRoutine()
        {
            yield return CreateResumeSequence().WaitForCompletion();
        }

        protected override IEnumerator CloseRoutine()
        {
            yield return CreateCloseSequence().WaitForCompletion();
        }
    }

    /// <summary>
    /// Animated modal dialog whose result is a DefaultModalUserAction: Dismiss() is Ok, the back
    /// button dismisses with Cancel.
    /// </summary>
    public class AnimatedModalSceneRoot : AnimatedModalSceneRoot<DefaultModalUserAction>
    {
        public void Dismiss()
        {
            Dismiss(DefaultModalUserAction.Ok);
        }

        public void DismissOnResume()
        {
            DismissOnResume(DefaultModalUserAction.Ok);
        }

        protected override bool HandleBackButton()
        {
            // Returning true marks the back press as handled.
            Dismiss(DefaultModalUserAction.Cancel);
            return true;
        }
    }
}
