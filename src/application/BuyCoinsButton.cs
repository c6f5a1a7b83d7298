/*
 * Forwards clicks of its buy button to buyButtonPressedSignal, binding them once in Awake so
 * subscribers need no reference to the Button.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class BuyCoinsButton : MonoBehaviour
    {
        public Button buyButton;
        public CoinsLabel coinsLabel;

        public ButtonSignal buyButtonPressedSignal = new ButtonSignal();
        
        private void Awake()
        {
            buyButtonPressedSignal.BindToButton(buyButton);
        }
    }
}
