/*
 * Shows a badge image while the help service reports pending notifications. Setup stores the
 * service and hides the badge. When the feature flag is on, it starts a coroutine that rechecks
 * the count every frame.
 */
#pragma warning restore 01591
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class HelpshiftNotificationBadge : MonoBehaviour
    {
        public Image image;

        IHelpshiftService _helpshiftService;

        public void Setup(IHelpshiftService helpshiftService)
        {
            _helpshiftService = helpshiftService;
            // Hidden first so the badge stays off when the flag is disabled and no polling starts.
            image.enabled = false;
            if (FeatureFlagsContainer.Instance.helpshift)
            {
                StartCoroutine(UpdateNotificationBadge());
            }
        }

        IEnumerator UpdateNotificationBadge()
        {
            // Never exits on its own; it runs until Unity stops the coroutine, for example when
            // this GameObject is deactivated or destroyed.
            while (true)
            {
                int notificationCount = _helpshiftService.GetNotificationCount();
                image.enabled = notificationCount > 0;
                yield return null;
            }
        }
    }
}
