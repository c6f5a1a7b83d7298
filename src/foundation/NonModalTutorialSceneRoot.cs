/*
 * A tutorial overlay's life runs through three coroutine calls on the same root. Open subscribes
 * the continue button, pushes the root onto the back-button stack and fades the canvas group to
 * full alpha. WaitForCompletion then polls each frame until a continue click or back press sets
 * the completed flag. Close pops the root and fades it to zero. The flag is only ever set to true
 * here, so a second WaitForCompletion on the same root ends at once.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Root of a tutorial overlay scene, driven by ShowNonModalTutorialSceneCommand: Open fades it
    /// in, the player continues with the continue button or the back button until the root is
    /// completed, then Close fades it out.
    /// </summary>
    public class NonModalTutorialSceneRoot : SceneRoot, IBackButtonHandler
    {
        private const float FADE_DURATION = 0.2f;

        public CanvasGroup canvasGroup;
        public Button continueButton;

        protected bool _isCompleted;

        public bool IsCompleted
        {
            get { return _isCompleted; }
        }

        public virtual void SetZIndex(int zIndex)
        {
            canvas.sortingOrder = zIndex;
        }

        public Coroutine Open()
        {
            continueButton.AddClickListener(HandleContinueButtonClicked);
            BackButtonHandler.PushBackButtonHandler(this);
            return StartCoroutine(FadeRoutine(1f));
        }

        public Coroutine WaitForCompletion()
        {
            return StartCoroutine(WaitForCompletionRoutine());
        }

        public Coroutine Close()
        {
            BackButtonHandler.PopBackButtonHandler(this);
            return StartCoroutine(FadeRoutine(0f));
        }

        public virtual void OnBackButton()
        {
            // Back acts exactly like continue, so a subclass that overrides the click handler
            // changes both.
            HandleContinueButtonClicked();
        }

        protected virtual void HandleContinueButtonClicked()
        {
            _isCompleted = true;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            BackButtonHandler.PopBackButtonHandler(this);
        }

        private IEnumerator FadeRoutine(float alpha)
        {
            // SetUpdate(true) runs the tween on unscaled time, so the fade still plays while
            // gameplay holds Time.timeScale at zero.
            yield return canvasGroup.DOFade(alpha, FADE_DURATION).SetUpdate(true).WaitForCompletion();
        }

        private IEnumerator WaitForCompletionRoutine()
        {
            while (!_isCompleted)
            {
                yield return null;
            }
        }
    }
}
