/*
 * Animates four lists of arrow sprites. StartAnimation shows them and starts a coroutine that,
 * every frame, fades each arrow and slides it along local x on a shared 1.5-second loop, with the
 * arrows of one list spread evenly across that loop. StopAnimation only clears a flag; the
 * coroutine notices it on its next pass and hides every arrow. Awake hides them so nothing shows
 * before the first start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


namespace alsanor.spiritbubbles.gameplay
{
    public class BombRushButtonArrowsBehaviour : MonoBehaviour
    {
        #region Fields

        public List<SpriteRenderer> rightArrows;
        public List<SpriteRenderer> leftArrows;
        public List<SpriteRenderer> topArrows;
        public List<SpriteRenderer> bottomArrows;

        /// <summary>
        /// Read by the coroutine each frame; clearing it ends the loop on the next pass instead of
        /// stopping the coroutine directly.
        /// </summary>
        private bool _isAnimationRunning;

        #endregion


        #region Methods

		public void StartAnimation()
        {
            _isAnimationRunning = true;
            StartCoroutine(AnimationRoutine());
        }


        public void StopAnimation()
        {
            _isAnimationRunning = false;
        }


		private void Awake()
        {
            DisableArrows();
        }


		private IEnumerator AnimationRoutine()
        {
            EnableArrows();
            while (_isAnimationRunning)
            {
                // Yields before updating, so the first placement happens one frame after the
                // arrows are enabled.
                yield return null;
                UpdateArrows();
            }
            DisableArrows();
        }


        private void UpdateArrows()
        {
            UpdateArrowList(rightArrows);
            UpdateArrowList(leftArrows);
            UpdateArrowList(topArrows);
            UpdateArrowList(bottomArrows);
        }


        private static void UpdateArrowList(List<SpriteRenderer> arrows)
        {
            var seconds = Time.time;

            const float animationTime = 1.5f;
            const float fadeInTime = 0.9f;
            const float fadeOutTime = 0.05f;

            const float scaleMin = 2.8f;
            const float scaleMax = 1.0f;

            var color = new Color(1, 1, 1, 1);

            for (var i = 0; i < arrows.Count; i++)
            {
                var arrow = arrows[i];

                var index = (float)i / arrows.Count;
                // Phase in [0,1), offset by each arrow's share of the loop. Example: at Time.time
                // 3.0, arrow 1 of 4 gives (3.0 + 0.375) % 1.5 = 0.375, divided by 1.5 gives 0.25.
                var frameTime = ((seconds + animationTime * index) % animationTime) / animationTime;

                // Opacity calculation
                if (frameTime < fadeInTime)
                {
                    // Alpha climbs over the first 90% of the loop; phase 0.25 gives about 0.28.
                    color.a = frameTime / fadeInTime;
                }
                else if (frameTime > fadeOutTime)
                {
                    // From phase 0.9 to 1, alpha is (1 - phase) / 0.05, e.g. 0.8 at phase 0.96,
                    // reaching 0 as the loop wraps.
                    color.a = (1.0f - frameTime) / fadeOutTime;
                }
                else
                {
                    color.a = 1.0f;
                }

                // Used as a position, not a scale: x runs from 2.8 at phase 0 to 1.0 at phase 1
                // (2.35 at phase 0.25), while y and z stay 0.
                var arrowScale = new Vector3(scaleMin - frameTime * (scaleMin - scaleMax), 0);
                arrow.transform.localPosition = arrowScale;
                arrow.color = color;
            }
        }


        private void EnableArrows()
        {
            EnableArrowsList(rightArrows);
            EnableArrowsList(leftArrows);
            EnableArrowsList(topArrows);
            EnableArrowsList(bottomArrows);
        }


        private void DisableArrows()
        {
            DisableArrowsList(rightArrows);
            DisableArrowsList(leftArrows);
            DisableArrowsList(topArrows);
            DisableArrowsList(bottomArrows);
        }


        private static void EnableArrowsList(List<SpriteRenderer> arrows)
        {
            foreach (var arrow in arrows)
            {
                arrow.gameObject.SetActive(true);
            }
        }


        private static void DisableArrowsList(List<SpriteRenderer> arrows)
        {
            foreach (var arrow in arrows)
            {
                arrow.gameObject.SetActive(false);
            }
        }

        #endregion

    }
}
