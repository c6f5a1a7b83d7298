/*
 * Scripts the bomb rush boost tutorial as one DOTween timeline: a hand taps a button, the bottom
 * bar and button slide out while a trigger box slides in, the hand taps the trigger, and bombs pop
 * in one after another while the box shakes.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

// ReSharper disable once CheckNamespace
namespace alsanor.spiritbubbles.gameplay
{
    public class TutorialBombRushBoostSceneAnimator : TutorialSceneAnimator
    {
        public Image hand;
        public Image inactiveButton;
        public Image bottomBar;
        public Image triggerButton;
        public List<Image> bombs;

        public Transform triggerButtonTarget;
        public Transform triggerBoxContainer;
        public Transform handTarget;
        public Transform handTargetTrigger;
        public Transform bottomBarOutTarget;
        public Transform buttonContainer;
        public Transform buttonOutTarget;
        public Transform triggerBoxOutTarget;
        

        /// <summary>
        /// Opaque white with zero alpha, so it resets the hand's tint and hides it.
        /// </summary>
        private readonly Color CLEAR_COLOR = new Color(1, 1, 1, 0);

        public override Sequence CreateAnimationSequence()
        {
            var sequence = DOTween.Sequence();

            // Set before building, because the first tween fades toward alpha 1 from whatever
            // alpha the hand has at that moment.
            hand.color = CLEAR_COLOR;
            
            // Each tap is a 0.2s scale to 0.9 and a 0.2s scale back to 1. The trigger box slides
            // in from its out target because of From. The empty callback at 7s only stretches the
            // sequence to 7s, which holds the last frame after the shake ends at 5s.
            sequence.Insert(0f, hand.DOFade(1, 0.3f))
                .Insert(0.3f, hand.transform.DOLocalMove(handTarget.transform.localPosition, 0.5f))
                .Insert(1f, hand.transform.DOScale(0.9f, 0.2f).SetEase(Ease.InSine))
                .Insert(1.2f, hand.transform.DOScale(1f, 0.2f).SetEase(Ease.OutSine))
                .Insert(1.2f, inactiveButton.DOFade(0f, 0.1f))
                .Insert(1.5f, bottomBar.transform.DOLocalMove(bottomBarOutTarget.localPosition, 0.5f))
                .Insert(1.5f, buttonContainer.DOLocalMove(buttonOutTarget.localPosition, 0.5f))
                .Insert(1.5f, triggerBoxContainer.DOLocalMove(triggerBoxOutTarget.localPosition, 0.5f).From())
                .Insert(2f, hand.transform.DOLocalMove(handTargetTrigger.transform.localPosition, 0.5f))
                .Insert(2.5f, hand.transform.DOScale(0.9f, 0.2f).SetEase(Ease.InSine))
                .Insert(2.7f, triggerButton.transform.DOLocalMove(triggerButtonTarget.localPosition, 1f))
                .Insert(2.7f, hand.transform.DOScale(1f, 0.2f).SetEase(Ease.OutSine))
                .Insert(3f, triggerBoxContainer.transform.DOShakePosition(2f, 10f, 10, 90f, false))
                .Insert(3f, hand.transform.DOLocalMove(new Vector3(100f, -100f, 0f), 0.3f).SetRelative())
                .Insert(3f, hand.DOFade(0f, 0.3f))
                .InsertCallback(7f, () => { });

            // Bombs are staggered 0.3s apart from 3s. Each shrinks from 4x to its current scale
            // and fades in over 0.3s. For example, index 2 starts at 3.6s and settles by 4.1s. An
            // empty list adds no bomb tweens.
            for (int i = 0; i < bombs.Count; i++)
            {
                sequence.Insert(3f + (i * 0.3f), bombs[i].transform.DOScale(4f, 0.5f).From().SetEase(Ease.OutBack));
                sequence.Insert(3f + (i * 0.3f), bombs[i].DOFade(0f, 0.3f).From());
            }

            return sequence;
        }
    }
}
