/*
 * Shows the player's lives count and the time until the next life. Once SetupWithUserInventory
 * starts its loop, both are refreshed every frame from the inventory. When one instance is
 * enabled, it shrinks every other visible instance to zero scale, and it grows them back when it
 * is disabled. AnimateLivesOverTime pauses the per-frame refresh, counts the label up to a maximum
 * over a given duration, and then resumes the refresh.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;

namespace alsanor.spiritbubbles.application
{
    public class LivesInfoElement : UnityEngine.MonoBehaviour
    {
        public TextMeshProUGUI amountLabel;
        public TextMeshProUGUI timerLabel;

        private bool _isUpdating;
        private bool _isSuppressed;
        /// <summary>
        /// These hold the last texts written, so the labels are assigned only when their text
        /// changes and not on every frame.
        /// </summary>
        private string _amountTextDisplayed = string.Empty;
        private string _timerTextDisplayed = string.Empty;
        private readonly List<LivesInfoElement> _suppressedInfoElements = new List<LivesInfoElement>();

        private void OnEnable()
        {
            LivesInfoElement[] livesInfoElements = FindObjectsOfType<LivesInfoElement>();
            foreach (var livesInfoElement in livesInfoElements)
            {
                // Elements that are already suppressed are skipped, so each hidden element is
                // recorded only by the element that hid it.
                if (livesInfoElement != this && !livesInfoElement._isSuppressed)
                {
                    livesInfoElement.PlayHideAnimation();
                    _suppressedInfoElements.Add(livesInfoElement);
                }
            }
        }

        private void OnDisable()
        {
            // The null check skips elements that were destroyed after being hidden.
            foreach (var livesInfoElement in _suppressedInfoElements) 
                if (livesInfoElement != null) livesInfoElement.PlayShowAnimation();
        }

        private void PlayHideAnimation()
        {
            _isSuppressed = true;
            // DOKill stops a running show or hide tween before the opposite one starts.
            // SetUpdate(true) runs the tween on unscaled time, so it still plays while time is
            // paused.
            transform.DOKill();
            transform.DOScale(0.0f, 0.1f).SetAutoKill(true).SetUpdate(true);
        }

        private void PlayShowAnimation()
        {
            _isSuppressed = false;
            transform.DOKill();
            transform.DOScale(1.0f, 0.1f).SetAutoKill(true).SetUpdate(true);
        }

        private void UpdateLivesInternal(IUserInventoryReadonly userInventory, LivesConfig livesConfig)
        {
            UpdateAmountLabel(userInventory);
            UpdateTimerLabel(userInventory, livesConfig);
        }

        private void UpdateAmountLabel(IUserInventoryReadonly userInventory)
        {
            var lives = userInventory.GetLivesModel().GetLives();
            UpdateAmountLabelText(lives);
        }

        private void UpdateAmountLabelText(int lives)
        {
            string amountText = lives.ToString();
            if (amountText != _amountTextDisplayed)
            {
                amountLabel.text = amountText;
                _amountTextDisplayed = amountText;
            }
        }

        private void UpdateTimerLabel(IUserInventoryReadonly userInventory, LivesConfig livesConfig)
        {
            var livesModel = userInventory.GetLivesModel();
            string timerText = null;
            if (!livesConfig.IsFull(livesModel))
            {
                // Only the Minutes and Seconds parts are shown. Example: 4 min 25 s left gives
                // 04:25, and 1 h 5 min left shows as 05:00.
                var timeUntilNextLife = livesModel.GetNextIncrementTime().Subtract(DateTime.UtcNow);
                timerText = string.Format("{0:D2}:{1:D2}", timeUntilNextLife.Minutes, timeUntilNextLife.Seconds);
            }
            else
            {
                timerText = L.Format(LocaKeys.SHOP_shop_lives_full);
            }

            UpdateTimerLabelText(timerText);
        }

        private void UpdateTimerLabelText(string timerText)
        {
            if (timerText != _timerTextDisplayed)
            {
                timerLabel.text = timerText;
                _timerTextDisplayed = timerText;
            }
        }

        public void SetupWithUserInventory(IUserInventoryReadonly inventory, LivesConfig livesConfig)
        {
            // The loop runs until the GameObject is deactivated or destroyed.
            StartCoroutine(UpdateLivesRoutine(inventory, livesConfig));
        }

        /// <summary>
        /// Refreshes both labels once per frame while _isUpdating is set.
        /// </summary>
        private IEnumerator UpdateLivesRoutine(IUserInventoryReadonly inventory, LivesConfig livesConfig)
        {
            _isUpdating = true;
            while (true)
            {
                if (_isUpdating) UpdateLivesInternal(inventory, livesConfig);
                yield return null;
            }
        }

        public UnityEngine.Coroutine AnimateLivesOverTime(int livesMax, float duration)
        {
            return StartCoroutine(AnimateLivesOverTimeRoutine(livesMax, duration));
        }

        private IEnumerator AnimateLivesOverTimeRoutine(int livesMax, float duration)
        {
            // Clearing the flag pauses UpdateLivesRoutine, so it does not overwrite the labels
            // during the count-up.
            _isUpdating = false;
            // Example: 5 lives over 1 s gives one step every 0.2 s of real time, showing 1 through
            // 5, and the last step also sets the full text. With livesMax of zero, the loop is
            // skipped and updating resumes at once.
            var interval = duration / livesMax;
            for (var i = 0; i < livesMax; i++)
            {
                UpdateAmountLabelText(i + 1);
                if (i == livesMax - 1)
                {
                    UpdateTimerLabelText(L.Format(LocaKeys.SHOP_shop_lives_full));
                }

                yield return new UnityEngine.WaitForSecondsRealtime(interval);
            }

            _isUpdating = true;
        }
    }
}
