/*
 * Binds a string debug option to the InputField on this object, loading it in Awake and saving it
 * under propertyName.
 */
using UnityEngine;
using UnityEngine.UI;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsUIInputField : MonoBehaviour
    {
        private InputField inputField;

        public string propertyName;

        void Awake()
        {
			inputField = GetComponent<InputField>();
			// Runs before Get so the option exists when it is read.
			DebugOptions.EnsureHas(propertyName);
			// Saves only when editing ends, not on each keystroke.
			inputField.onEndEdit.AddListener(value => DebugOptions.Set(propertyName, value));
			inputField.text = DebugOptions.Get<string>(propertyName);
		}
    }
}
