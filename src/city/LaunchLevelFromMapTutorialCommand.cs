/*
 * Runs the first-level onboarding: it focuses the first level node, shows a welcome speech and
 * highlights the node. It then opens the start level dialog, highlights its play button and starts
 * gameplay on tier level 1 of that node. Funnel steps are tracked after the welcome speech and
 * after the play button highlight. Pinch zoom is disabled at the start and is not re-enabled in
 * this run, which ends by dispatching loadGameplaySignal.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class LaunchLevelFromMapTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }
		[Inject] public ApplicationSignals _applicationSignals { private get; set; }

		protected override IEnumerator Run()
		{
			// setup: focus on first node
			NodePath firstNodePath = new NodePath(1, 1, 1);
			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

            // Focus on level node
            yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(firstNodePath, 0.7f);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_welcome_intro, isFacingRight: true);

			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.pockets_greetings_continue);
			// Highlight 
			Rect levelNodeRect = _cityEngine.ScreenRectOfLevelNode(firstNodePath);

			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(levelNodeRect, HighlightConstants.LEVEL_NODE_SCALE, HighlightShape.Circle).
				SetupCharacter(CharacterType.Raccoon, 
					LocaKeys.TUTORIAL_speech_welcome_tap_level, CharacterSpeechPanelLocation.Top).
				SetupHandInCenter();
			
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

            // Open start level dialog
			_commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(firstNodePath);

			// HandleLevelSelectedCommand above is started without being awaited, so this wait
			// command is what holds the run until the CityStartLevelDialogRoot scene has appeared.
			var waitForStartDialogLoading = _commandFactory.Get<WaitForAnimatedSceneToAppearCommand<CityStartLevelDialogRoot>>();
			yield return waitForStartDialogLoading.ExecuteAsync();

			// Read only after ExecuteAsync has completed, because the loaded root supplies the
			// canvas camera and the play button used below.
			CityStartLevelDialogRoot startLevelDialogRoot = waitForStartDialogLoading.LoadedSceneRoot;
			
			Camera startLevelDialogCamera = startLevelDialogRoot.canvas.worldCamera;
			Rect playButtonRect = (startLevelDialogRoot.playButton.transform as RectTransform).GetScreenRect(startLevelDialogCamera);

			highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(playButtonRect, 1.6f, HighlightShape.Circle).
				SetupHandInCenter();

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
			// The click sound and the level1_tapped_play step are issued by the tutorial itself
			// once the play button highlight completes.
			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK);
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level1_tapped_play);
            // Start level
            TierPath firstTierPath = new TierPath (firstNodePath, level: 1);
			GameplayStartParameters gameplayStartParameters = _commandFactory.Get<CreateGameplayParametersCommand>().Execute(firstTierPath);

			_applicationSignals.loadGameplaySignal.Dispatch(gameplayStartParameters);	
		}
	}
}
