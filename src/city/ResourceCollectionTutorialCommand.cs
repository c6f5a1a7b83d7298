/*
 * Teaches resource collection around level node (1, 1, 7) and unlocks the resources feature. It
 * highlights the resource bar panel, explains the concept and highlights the node. It then opens
 * the start level dialog and highlights the dialog's reward list. Unlike the other level tutorials
 * here, it keeps the level-selected coroutine and awaits it at the end, so pinch zoom is
 * re-enabled only after both the last highlight and that coroutine have finished.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class ResourceCollectionTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }
		[Inject] public AuxEnginesHolder _auxScenesHolder { private get; set; }

		/// <summary>
		/// A new list is built on each get, holding only UnlockableFeatures.RESOURCES.
		/// </summary>
		public override List<string> FeatureUnlocks
		{
			get 
			{ 
				return new List<string> { UnlockableFeatures.RESOURCES };
			}
		}

		protected override IEnumerator Run()
		{
			// setup: focus on level 1 seventh node (first resource node unlocked)
			NodePath focusedNodePath = new NodePath(1, 1, 7); 

			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

			// Focus on first resource node
			yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);
			
			// Highlight resource panel
			IResourceBarEngine resourceBarEngine = _auxScenesHolder.resourceBarEngine;

			Camera resourceBarCamera = resourceBarEngine.GetCamera();

			Rect resourcePanelRect = (resourceBarEngine.GetResourceBarPanel().transform as RectTransform).GetScreenRect(resourceBarCamera);

			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(resourcePanelRect, 1.1f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon,
					LocaKeys.TUTORIAL_speech_resources_collected_ui, CharacterSpeechPanelLocation.Top);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			// explain concept
			yield return _commandFactory.Get<ShowCharacterSpeechCommand>()
				.ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_resources_collection_concept, isFacingRight: true);

			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.safe_tomatos_continue);

			// Highlight 
			Rect levelNodeRect = _cityEngine.ScreenRectOfLevelNode(focusedNodePath);

			// This second highlight reuses the same variable but drops the character, showing only
			// the circle and the hand on the node.
			highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(levelNodeRect, HighlightConstants.LEVEL_NODE_SCALE, HighlightShape.Circle).
				SetupHandInCenter();

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

            // Launch level select pocket dialog immediately		
			Coroutine levelSelectedCommandRoutine = _commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(focusedNodePath);

			// The HandleLevelSelectedCommand routine is left running while this wait blocks until
			// the start level dialog scene has appeared.
			var waitForStartDialogLoading = _commandFactory.Get<WaitForAnimatedSceneToAppearCommand<CityStartLevelDialogRoot>>();
			yield return waitForStartDialogLoading.ExecuteAsync();

			CityStartLevelDialogRoot startLevelDialogRoot = waitForStartDialogLoading.LoadedSceneRoot;
			// Tracked as soon as the dialog root is available, before its rewards list is
			// highlighted.
			_commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.food_info_continue);
			// explain batches concept
			Camera startLevelDialogCamera = startLevelDialogRoot.canvas.worldCamera;
			Rect rewardsPanelRect = (startLevelDialogRoot.resourceRewardsList.transform as RectTransform).GetScreenRect(startLevelDialogCamera);

			highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(rewardsPanelRect, 1.7f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon,
					LocaKeys.TUTORIAL_speech_resources_to_collect_ui, CharacterSpeechPanelLocation.Middle);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
			
			// Joins the HandleLevelSelectedCommand coroutine started earlier, so zoom is not
			// restored while the level selection is still running.
			yield return levelSelectedCommandRoutine;
			
			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
