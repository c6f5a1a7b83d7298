/*
 * Binds a bool debug option to the Toggle on this object. Awake loads the stored value, and each
 * change saves it under propertyName.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsUIToggle : MonoBehaviour
    {
        private Toggle toggle;

        public string propertyName;

        void Awake()
        {
			toggle = GetComponent<Toggle>();
			DebugOptions.EnsureHas(propertyName);
			toggle.onValueChanged.AddListener(value => DebugOptions.Set(propertyName, value));
			// The listener is already attached, so this assignment saves the loaded value back if
			// it changes the toggle.
			toggle.isOn = DebugOptions.Get<bool>(propertyName);
        }
    }
}
