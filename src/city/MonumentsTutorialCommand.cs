/*
 * Introduces monuments using the monument at node (1, 1, 10). After focusing the camera and
 * showing the concept speech, it tracks a funnel step, highlights the building with a hand marker
 * and opens the monument dialog. Each focus, speech, highlight and selection is awaited in order,
 * and pinch zoom stays disabled from the start until SelectMonumentCommand has finished.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class MonumentsTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }

		protected override IEnumerator Run()
		{
			// setup: focus on monument
			NodePath focusedNodePath = new NodePath(1, 1, 10); 
			
			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

			// Focus on Building
            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_monument_concept, isFacingRight: true);
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.monument_info_continue);
			// Highlight 
			Rect monumentRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);

			// Unlike the other building tutorials in this folder, the hand is placed with
			// SetupHand at (0.5, 0.3) rather than with SetupHandInCenter.
			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(monumentRect, HighlightConstants.BUILDING_SCALE, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon, 
					LocaKeys.TUTORIAL_speech_monument_tap_incentive, CharacterSpeechPanelLocation.Bottom).
				SetupHand(new Vector2(0.5f, 0.3f));
			
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			// Open monument dialog
			yield return _commandFactory.Get<SelectMonumentCommand>().ExecuteAsync(focusedNodePath);

			// Cleanup and restore default
			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
