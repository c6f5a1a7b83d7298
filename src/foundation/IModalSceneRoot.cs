/*
 * Modal screen contract. Open, Suspend, Resume and Close return Coroutines to wait on, and
 * SetZIndex sets its stacking order. ShouldDismissOnResume and ResumeAndDismiss cover closing
 * instead of resuming.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.foundation
{
    public interface IModalSceneRoot
    {
        void SetZIndex(int index);

        bool RequiresDarkBackground { get; }
        Coroutine Open();
        Coroutine Suspend();
        Coroutine Resume();
        Coroutine Close();

        bool ShouldDismissOnResume { get; }

        void ResumeAndDismiss();

        void CI_Dismiss();
    }
}
