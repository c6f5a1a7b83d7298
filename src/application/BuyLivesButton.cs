/*
 * Shows the lives display and a plus button that works only when the player has no lives left.
 * After SetupWithUserInventory, a coroutine re-reads the lives count every frame and toggles the
 * plus image and the button; clicks dispatch buyButtonPressed only while lives are zero.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class BuyLivesButton : MonoBehaviour
    {
        public Image plusButtonImage;
        public Button buyButton;
        public LivesInfoElement livesInfo;

        private bool _isOutOfLives;

        public ButtonSignal buyButtonPressed = new ButtonSignal();

        void Awake()
        {
            buyButton.onClick.AddListener(HandleBuyButtonPressed);
        }

        private void HandleBuyButtonPressed()
        {
            // A second gate besides disabling the button: with one or more lives the click is
            // ignored.
            if (!_isOutOfLives) return;
            buyButtonPressed.Dispatch();
        }

        private void UpdateLivesButtonInternal(IUserInventoryReadonly userInventory, LivesConfig livesConfig)
        {
            UpdateButtonState(userInventory, livesConfig);
        }

        private void UpdateButtonState(IUserInventoryReadonly userInventory, LivesConfig livesConfig)
        {
            ILivesModelReadonly currentModel = userInventory.GetLivesModel();
            var lives = currentModel.GetLives();

            _isOutOfLives = lives == 0;
            plusButtonImage.gameObject.SetActive(_isOutOfLives);
            buyButton.enabled = _isOutOfLives;
        }

        public void SetupWithUserInventory(IUserInventoryReadonly inventory, LivesConfig livesConfig)
        {
            livesInfo.SetupWithUserInventory(inventory, livesConfig);
            StartCoroutine(UpdateButtonRoutine(inventory, livesConfig));
        }

        /// <summary>
        /// Loops with one frame per pass and ends only when Unity stops the component's coroutines,
        /// for example on disable or destroy.
        /// </summary>
        private IEnumerator UpdateButtonRoutine(IUserInventoryReadonly inventory, LivesConfig livesConfig)
        {
            while (true)
            {
                UpdateLivesButtonInternal(inventory, livesConfig);
                yield return null;
            }
        }
    }
}
