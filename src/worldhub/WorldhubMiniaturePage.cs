using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.worldhub
{
	/// <summary>
	/// One hub page: name, mastery label, button, and a miniature whose folding animation follows
	/// the scroll distance.
	/// </summary>
	public class WorldHubMiniaturePage : MonoBehaviour
	{
		public TextMeshProUGUI nameLabel;
		public Button button;

		public RectTransform masteryPanel;
		public TextMeshProUGUI masteryLabel;

		[HideInInspector]
		public int city;

		[HideInInspector]
		public RectTransform miniatureContainerTransform;
		private Animation _animation;

		public void Setup(WorldCityConfig worldCityConfig, Pagination pagination, bool isInteractable, string masteryText)
		{
			// city holds cityIndex, the key used for selection and scrolling.
			city = worldCityConfig.cityIndex;

			var name = string.Empty;

			if (!string.IsNullOrEmpty(worldCityConfig.cityLocaKey))
			{
				name = L.Format(worldCityConfig.cityLocaKey);
			}

			nameLabel.text = name;
			button.interactable = isInteractable;

			// mastery
			masteryLabel.text = masteryText;
			// An empty text hides the panel, as on locked and coming-soon pages.
			masteryPanel.gameObject.SetActive(!string.IsNullOrEmpty(masteryText));

			// animation
			pagination.CurrentPageIndexSignal.AddListener(currentPageIndexFloat =>
			{
				if (_animation)
				{
					// compute distance in pages to current city
					var currentCity = currentPageIndexFloat + 1;
					var distance = Mathf.Abs(currentCity - city);

					// update to distance animation
					SampleAnimationAtTime(distance);
				}
			});
		}

		private void SampleAnimationAtTime(float t)
		{
			// Only distances up to 1 are sampled. Distance 0 shows the clip start and 1 its end.
			// Farther pages keep their last pose.
			if (t <= 1)
			{
				var animationState = _animation[_animation.clip.name];
				
				animationState.enabled = true;
				animationState.weight = 1;
				animationState.normalizedTime = t;
				_animation.Sample();
				
				// disable animation so it will not produce warnings such as:
				// "Animation is enabled and attached to an inactive game object. This will not animate the game object."
				animationState.enabled = false;
			}
		}

		public void AddMiniature(CityMiniatureContainer miniatureContainer)
		{
			miniatureContainerTransform = miniatureContainer.transform as RectTransform;
			miniatureContainerTransform.SetParent(transform, false);
			// First sibling, so the labels and button draw on top of the miniature.
			miniatureContainerTransform.SetAsFirstSibling();

			// setup animation sampling system
			_animation = miniatureContainer.foldingAnimation;
			if (_animation)
			{
				// Sets the starting pose before any scroll has happened.
				SampleAnimationAtTime(0);
			}
		}
	}
}
