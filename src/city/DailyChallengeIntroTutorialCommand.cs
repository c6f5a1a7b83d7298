/*
 * Introduces the daily challenge panel in the resource bar and finishes by acting as if its
 * details button were pressed. The panel's screen rect is measured through the resource bar camera
 * first. Then the daily challenge model is refreshed, the panel is redrawn and the city is updated
 * from CityModel. The concept speech and the highlight then run in turn, each awaited through
 * yield return.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class DailyChallengeIntroTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }
		[Inject] public CityModel _cityModel { private get; set; }
		[Inject] public UserDataModel _userDataModel { private get; set; }
		[Inject] public AuxEnginesHolder _auxScenesHolder { private get; set; }

		/// <summary>
		/// A new list is built on each get, holding only UnlockableFeatures.DAILY_CHALLENGE.
		/// </summary>
		public override List<string> FeatureUnlocks
		{
			get
			{ 
				return new List<string> { UnlockableFeatures.DAILY_CHALLENGE };
			}
		}

		protected override IEnumerator Run()
		{
			IResourceBarEngine resourceBarEngine = _auxScenesHolder.resourceBarEngine;

			Camera resourceBarCamera = resourceBarEngine.GetCamera();

			// Measured before the refresh below, so the highlight uses the panel's position as it
			// is at this point.
			Rect dailyChallengePanelRect = (resourceBarEngine.GetDailyChallengePanel().transform as RectTransform).GetScreenRect(resourceBarCamera);

			_commandFactory.Get<RefreshDailyChallengeModelCommand>().Execute();

			resourceBarEngine.RefreshDailyChallengePanel();
			_cityEngine.UpdateCity(_cityModel);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_daily_challenge_intro_concept, isFacingRight: true);

			// Highlight
			HighlightAreaRoot.Data highlightPanelData = new HighlightAreaRoot.Data().
				SetupHighlightArea(dailyChallengePanelRect, 1.4f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon,
					LocaKeys.TUTORIAL_speech_daily_challenge_intro_click_here, CharacterSpeechPanelLocation.Middle);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightPanelData);

			// Dispatched only after the highlight coroutine has completed, standing in for a tap
			// on the details button.
			resourceBarEngine.GetDailyChallengePanel().detailsButtonPressedSignal.Dispatch();
		}
	}
}
