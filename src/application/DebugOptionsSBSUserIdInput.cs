/*
 * Fills the InputField on this object at Start with the user_id from the SBS authentication user
 * context, for display or copying.
 */
using static Alsanor.Services.SBS;

namespace alsanor.spiritbubbles.application
{
    using UnityEngine;
    using UnityEngine.UI;

    public class DebugOptionsSBSUserIdInput : MonoBehaviour
    {
        private void Start()
        {
            InputField inputField = GetComponent<InputField>();
            inputField.text = string.Format("{0}", Authentication.GetUserContext().user_id);
        }
    }
}
