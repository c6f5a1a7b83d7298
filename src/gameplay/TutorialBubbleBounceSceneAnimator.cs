/*
 * Scripts the bubble bounce tutorial as one DOTween timeline: a shot bubble bounces off two points
 * and snaps into place, then everything fades out and the aiming line returns.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialBubbleBounceSceneAnimator : TutorialSceneAnimator
    {
        public Image bubbleShot;
        public Image bubbleSnap;
        public Image aimingLine;
        public Image firstBounceStar;
        public Image firstBounceText;
        public Image secondBounceStar;
        public Image secondBounceText;
        public Image snapStar;
        public Image snapText;
        
        /// <summary>
        /// Local-space waypoints the shot bubble visits in order: first bounce, second bounce, then
        /// the final snap position.
        /// </summary>
        public Transform firstBubbleTarget;
        public Transform secondBubbleTarget;
        public Transform thirdBubbleTarget;
        
        public override Sequence CreateAnimationSequence()
        {
            // Each hop takes 0.3s with a 0.1s pause between hops (starts at 1.0, 1.4 and 1.8s).
            // The matching star and text pop in from scale 0 as the bubble arrives, using an
            // OutBack overshoot of 10.5. The aiming line fades at the second bounce. At 2.1s the
            // bubble dips 20 units below the snap target, then springs back with OutElastic until
            // 2.7s. The fade-outs at 3s change only alpha. The last tween ends at 4.3s, which sets
            // the sequence length.
            return DOTween.Sequence()
                .Insert(1f, bubbleShot.transform.DOLocalMove(firstBubbleTarget.localPosition, 0.3f).SetEase(Ease.Linear))
                .Insert(1.3f, firstBounceStar.transform.DOScale(0, 0.3f).From().SetEase(Ease.OutBack, 10.5f))
                .Insert(1.3f, firstBounceText.transform.DOScale(0, 0.3f).From().SetEase(Ease.OutBack, 10.5f))
                .Insert(1.4f, bubbleShot.transform.DOLocalMove(secondBubbleTarget.localPosition, 0.3f).SetEase(Ease.Linear))
                .Insert(1.7f, secondBounceStar.transform.DOScale(0, 0.3f).From().SetEase(Ease.OutBack, 10.5f))
                .Insert(1.7f, secondBounceText.transform.DOScale(0, 0.3f).From().SetEase(Ease.OutBack, 10.5f))
                .Insert(1.7f, aimingLine.DOFade(0f, 0.3f))
                .Insert(1.8f, bubbleShot.transform.DOLocalMove(thirdBubbleTarget.localPosition, 0.3f).SetEase(Ease.Linear))
                .Insert(2.1f, snapStar.transform.DOScale(0, 0.3f).From().SetEase(Ease.OutBack, 10.5f))
                .Insert(2.1f, snapText.transform.DOScale(0, 0.3f).From().SetEase(Ease.OutBack, 10.5f))
                .Insert(2.1f, bubbleShot.transform.DOLocalMove(thirdBubbleTarget.localPosition + (Vector3.down * 20f), 0.1f))
                .Insert(2.2f, bubbleShot.transform.DOLocalMove(thirdBubbleTarget.localPosition, 0.5f).SetEase(Ease.OutElastic))
                //Reset
                .Insert(3f, bubbleShot.DOFade(0f, 0.3f))
                .Insert(3f, firstBounceStar.DOFade(0f, 0.3f))
                .Insert(3f, firstBounceText.DOFade(0f, 0.3f))
                .Insert(3f, secondBounceStar.DOFade(0f, 0.3f))
                .Insert(3f, secondBounceText.DOFade(0f, 0.3f))
                .Insert(3f, snapStar.DOFade(0f, 0.3f))
                .Insert(3f, snapText.DOFade(0f, 0.3f))
                .Insert(4f, aimingLine.DOFade(1f, 0.3f));
        }
    }
}
