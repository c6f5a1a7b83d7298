/*
 * Builds the feature-flag debug dialog at Start, adding one toggle row for each public field of
 * FeatureFlagsConfig, labelled and keyed by the field's name. The rows read and write overrides
 * themselves. The dismiss button closes the modal.
 */
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class DebugOptionsFeatureFlagsRoot : ModalSceneRoot
	{
		public Button dismissButton;
		public RectTransform content;
		public DebugOptionsFeatureFlagsToggle togglePrefab;
        
		void Start()
		{
			dismissButton.onClick.AddListener(HandleDismissButtonPressed);

            var fields = (typeof(FeatureFlagsConfig)).GetFields();

            foreach (FieldInfo fi in fields)
            {
                DebugOptionsFeatureFlagsToggle toggle = Instantiate(togglePrefab);
                // Passing false keeps the prefab's local layout, so the content container can
                // arrange the rows.
                toggle.transform.SetParent(content, false);
                toggle.SetupWithFlagKey(fi.Name);
            }

            // deactivate the prefab toggle directly to prevent one more toggle show up in the menu
            togglePrefab.gameObject.SetActive(false);
        }

		private void HandleDismissButtonPressed()
		{
			Dismiss();
		}

	}
}
