/*
 * Builds the tutorial-skip debug dialog. It adds one toggle row for each city-node tutorial and
 * each on-demand tutorial, keeps the rows so select all and select none can set every row at once,
 * and closes on dismiss.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;
using UnityEngine.Events;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	using alsanor.spiritbubbles.city;

	public class DebugOptionsTutorialsRoot : ModalSceneRoot
	{
		public Button selectAllButton;
		public Button selectNoneButton;
		public Button dismissButton;
		public RectTransform content;
		public DebugOptionsTutorialsToggle togglePrefab;

		/// <summary>
		/// Holds every created row so the bulk buttons can reach them. The list only grows inside
		/// CreateToggles.
		/// </summary>
		private List<DebugOptionsTutorialsToggle> _toggles = new List<DebugOptionsTutorialsToggle>();
        
		void Start()
		{
			selectAllButton.onClick.AddListener(HandleSelectAllButtonPressed);
			selectNoneButton.onClick.AddListener(HandleSelectNoneButtonPressed);
			dismissButton.onClick.AddListener(HandleDismissButtonPressed);

			CreateToggles();
		}

		private void CreateToggles()
		{
			foreach (CityNodeTutorial tutorial in Tutorials.GetCityNodeTutorials())
			{
				DebugOptionsTutorialsToggle toggle = Instantiate(togglePrefab);
				toggle.transform.SetParent(content, false);

				// The node row shows the id and path on the first line and the trigger on the
				// second. The on-demand row shows the city in place of the path.
				string description = string.Format("{0}, {1}\n{2}", tutorial.tutorialId, tutorial.path, tutorial.trigger);
				toggle.Setup(description, tutorial.tutorialId);

				_toggles.Add(toggle);
			}

			foreach (CityOnDemandTutorial tutorial in Tutorials.GetCityOnDemandTutorials())
			{
				DebugOptionsTutorialsToggle toggle = Instantiate(togglePrefab);
				toggle.transform.SetParent(content, false);

				string description = string.Format("{0}, city:{1}\n{2}", tutorial.tutorialId, tutorial.city, tutorial.trigger);
				toggle.Setup(description, tutorial.tutorialId);

				_toggles.Add(toggle);
			}

            // deactivate the prefab toggle directly to prevent one more toggle show up in the menu
            togglePrefab.gameObject.SetActive(false);
        }

		private void HandleSelectAllButtonPressed()
		{
			foreach (DebugOptionsTutorialsToggle toggle in _toggles)
			{
				// Setting isOn fires each row's own change listener when the value changes, so the
				// ignore list is saved one row at a time.
				toggle.toggle.isOn = true;
			}
		}

		private void HandleSelectNoneButtonPressed()
		{
			foreach (DebugOptionsTutorialsToggle toggle in _toggles)
			{
				toggle.toggle.isOn = false;
			}
		}

		private void HandleDismissButtonPressed()
		{
			Dismiss();
		}

	}
}
