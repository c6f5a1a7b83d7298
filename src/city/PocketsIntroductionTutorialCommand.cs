/*
 * Introduces pockets at level node (1, 1, 11) through three alternating character speeches. It
 * then highlights the node, opens its start level dialog, highlights the play button and loads
 * gameplay for tier level 1 of that node. Each speech and highlight is awaited before the next
 * begins. Pinch zoom is disabled at the start and not turned back on here, and the run ends with
 * loadGameplaySignal.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class PocketsIntroductionTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }
		[Inject] public ApplicationSignals _applicationSignals { private get; set; }

		protected override IEnumerator Run()
		{
			// These coordinates are focused as a level node here, while FactoriesTutorialCommand
			// treats the same coordinates as a building node.
			NodePath focusedNodePath = new NodePath(1, 1, 11);

			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

			// Focus level 11
			yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// echo concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Pelican, LocaKeys.TUTORIAL_speech_pockets_intro_replica_1, isFacingRight: false);

			// The speech lines alternate between characters, and only this Raccoon line passes
			// isFacingRight: true.
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_pockets_intro_replica_2, isFacingRight: true);

			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Pelican, LocaKeys.TUTORIAL_speech_pockets_intro_replica_3, isFacingRight: false);

			// Highlight 
			Rect levelNodeRect = _cityEngine.ScreenRectOfLevelNode(focusedNodePath);

			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(levelNodeRect, HighlightConstants.LEVEL_NODE_SCALE, HighlightShape.Circle).
				SetupCharacter(CharacterType.Raccoon, 
					LocaKeys.TUTORIAL_speech_pockets_intro_tap_incentive, CharacterSpeechPanelLocation.Top).
				SetupHandInCenter();
			
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

            // Open start level dialog
			_commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(focusedNodePath);

			// HandleLevelSelectedCommand is fired without waiting; this wait command blocks until
			// the start level dialog scene is up, and its LoadedSceneRoot is read only after that.
			var waitForStartDialogLoading = _commandFactory.Get<WaitForAnimatedSceneToAppearCommand<CityStartLevelDialogRoot>>();
			yield return waitForStartDialogLoading.ExecuteAsync();

			CityStartLevelDialogRoot startLevelDialogRoot = waitForStartDialogLoading.LoadedSceneRoot;
			
			Camera startLevelDialogCamera = startLevelDialogRoot.canvas.worldCamera;
			Rect playButtonRect = (startLevelDialogRoot.playButton.transform as RectTransform).GetScreenRect(startLevelDialogCamera);

			highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(playButtonRect, 1.6f, HighlightShape.Circle).
				SetupHandInCenter();

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
			// The sound and the level11_tapped_play funnel step follow the play button highlight,
			// just before the gameplay parameters are built.
			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK);
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level11_tapped_play);
            // Start level
            TierPath firstTierPath = new TierPath (focusedNodePath, level: 1);
			// The parameters are built from a TierPath of this node with level 1 and are then
			// handed to loadGameplaySignal.
			GameplayStartParameters gameplayStartParameters = _commandFactory.Get<CreateGameplayParametersCommand>().Execute(firstTierPath);

			_applicationSignals.loadGameplaySignal.Dispatch(gameplayStartParameters);	
		}
	}
}
