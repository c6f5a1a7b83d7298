using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Root of a modal dialog scene, driven by ShowModalDialogCommand: Open, WaitForInput until a
    /// Dismiss sets the user action, then Close. While open it takes the back button.
    /// </summary>
    public class ModalSceneRoot<TUserAction> : SceneRoot, IModalSceneRoot, IBackButtonHandler
    {
        public const int CANVAS_Z_INDEX_OFFSET = 100;

        private bool _isDismissed;
        private bool _shouldDismissOnResume;
        private bool _isSuspended;

        public TUserAction userAction { get; private set; }

        public virtual bool RequiresDarkBackground
        {
            get { return true; }
        }

        public bool ShouldDismissOnResume
        {
            get { return _shouldDismissOnResume; }
        }

        public virtual void SetZIndex(int index)
        {
            canvas.sortingOrder = index + CANVAS_Z_INDEX_OFFSET;
        }

        public Coroutine Open()
        {
            BackButtonHandler.PushBackButtonHandler(this);
            return StartCoroutine(OpenRoutine());
        }

        public Coroutine WaitForInput()
        {
            return StartCoroutine(WaitForInputRoutine());
        }

        public Coroutine Suspend()
        {
            _isSuspended = true;
            return StartCoroutine(SuspendRoutine());
        }

        public Coroutine Resume()
        {
            _isSuspended = false;
            return StartCoroutine(ResumeRoutine());
        }

        public Coroutine Close()
        {
            BackButtonHandler.PopBackButtonHandler(this);
            return StartCoroutine(CloseRoutine());
        }

        public bool IsDismissed()
        {
            return _isDismissed;
        }

        public void Dismiss(TUserAction action)
        {
            userAction = action;
            _isDismissed = true;
        }

        /// <summary>
        /// The action is kept, and the dialog dismisses itself without a close transition when the
        /// dialog opened above it goes away.
        /// </summary>
        public void DismissOnResume(TUserAction action)
        {
            userAction = action;
            _shouldDismissOnResume = true;
        }

        public void ResumeAndDismiss()
        {
            _isSuspended = false;
            _isDismissed = true;
            BackButtonHandler.PopBackButtonHandler(this);
        }

        public void CI_Dismiss()
        {
            _isDismissed = true;
        }

        public void OnBackButton()
        {
            if (!_isSuspended && !_isDismissed)
            {
                HandleBackButton();
            }
        }

        /// <summary>
        /// Returns whether the back press was handled. By default it is not, and the dialog stays.
        /// </summary>
        protected virtual bool HandleBackButton()
        {
            return false;
        }

        protected virtual IEnumerator OpenRoutine()
        {
            canvas.enabled = true;
            yield break;
        }

        protected virtual IEnumerator SuspendRoutine()
        {
            canvas.enabled = false;
            yield break;
        }

        protected virtual IEnumerator ResumeRoutine()
        {
            canvas.enabled = true;
            yield break;
        }

        protected virtual IEnumerator CloseRoutine()
        {
            canvas.enabled = false;
            yield break;
        }

        protected override void OnDisable()
        {
            base.OnDisable();
            BackButtonHandler.PopBackButtonHandler(this);
        }

        private IEnumerator WaitForInputRoutine()
        {
            while (!_isDismissed)
            {
                yield return null;
            }
        }
    }

    /// <summary>
    /// Modal dialog whose result is a DefaultModalUserAction: Dismiss() is Ok, the back button
    /// dismisses with Cancel.
    /// </summary>
    public class ModalSceneRoot : ModalSceneRoot<DefaultModalUserAction>
    {
        public void Dismiss()
        {
            Dismiss(DefaultModalUserAction.Ok);
        }

        protected override bool HandleBackButton()
        {
            Dismiss(DefaultModalUserAction.Cancel);
            return true;
        }
    }
}
