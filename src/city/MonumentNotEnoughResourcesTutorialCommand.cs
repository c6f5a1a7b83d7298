/*
 * Explains on demand why a monument cannot be built, then sends the player toward a level that
 * rewards the missing resources. It relies on CityTutorialsModel.currentOnDemandTutorialContext
 * being filled in before it runs, and takes the node path and the missing resource types from it.
 * The build dialog is opened, and its requirements list and show-me button are highlighted in
 * turn. The dialog is then dismissed, and the recommended level's start dialog is awaited so its
 * rewards panel can be highlighted. Pinch zoom is off for the whole sequence.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class MonumentNotEnoughResourcesTutorialCommand: BaseTutorialCommand
	{
		[Inject] public CityTutorialsModel _cityTutorialsModel { private get; set; }
		[Inject] public CityModel _cityModel { private get; set; }
		[Inject] public ICityEngine _cityEngine { private get; set; }

		protected override IEnumerator Run()
		{
			_cityEngine.SetPinchZoomEnabled(false);

			// Kept as a local so the same context supplies both the node path now and
			// missingResourceTypes near the end.
			var tutorialContext = _cityTutorialsModel.currentOnDemandTutorialContext;
			NodePath nodePath = tutorialContext.nodePath;
			
			// Not awaited; the wait command below is what pauses until BuildMonumentDialogRoot has
			// appeared, and the configure callback passes the node path to the dialog.
			_commandFactory.Get<ShowModalDialogCommand<BuildMonumentDialogRoot, BaseBuildDialogRoot.BuildResult>>().ExecuteAsync(
				root => root.Configure(nodePath)
			);

			var waitForBuildDialogCommand = _commandFactory.Get<WaitForAnimatedSceneToAppearCommand<BuildMonumentDialogRoot>>();
			yield return waitForBuildDialogCommand.ExecuteAsync();

			BuildMonumentDialogRoot buildMonumentDialogRoot = waitForBuildDialogCommand.LoadedSceneRoot;

			Camera buildMonumentDialogRootCamera = buildMonumentDialogRoot.canvas.worldCamera;
			Rect requirmentsPanelRect = (buildMonumentDialogRoot.buildPanelResourceList.transform as RectTransform).GetScreenRect(buildMonumentDialogRootCamera);

			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(requirmentsPanelRect, 1.0f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon,
					LocaKeys.TUTORIAL_speech_monument_not_enough_resources, CharacterSpeechPanelLocation.Top);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			Rect showMeButtonRect = (buildMonumentDialogRoot.showMeButton.transform as RectTransform).GetScreenRect(buildMonumentDialogRootCamera);

			highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(showMeButtonRect, 1.1f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon,
					LocaKeys.TUTORIAL_speech_monument_press_show_me, CharacterSpeechPanelLocation.Middle).
				SetupHandInCenter();

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK);

			// Dismissed with an empty result once the show-me highlight completes, so the build
			// dialog is closed before the recommended level flow starts.
			buildMonumentDialogRoot.Dismiss(BaseBuildDialogRoot.BuildResult.None());
			
			// Also not awaited; the tracking data carries the building type name and the
			// identifier of the monument node, both read from CityModel.
			_commandFactory.Get<OpenRecommendedLevelForMissingResourcesCommand>().ExecuteAsync(tutorialContext.missingResourceTypes, new ShowMeButtonFlowTrackingData(_cityModel.GetBuildingType(nodePath).ToString(), _cityModel.GetBuildingIdentifier(nodePath)));

			var waitForStartDialogLoading = _commandFactory.Get<WaitForAnimatedSceneToAppearCommand<CityStartLevelDialogRoot>>();
			yield return waitForStartDialogLoading.ExecuteAsync();

			CityStartLevelDialogRoot startLevelDialogRoot = waitForStartDialogLoading.LoadedSceneRoot;
			
			Camera startLevelDialogCamera = startLevelDialogRoot.canvas.worldCamera;
			Rect rewardsAreaRect = (startLevelDialogRoot.resourceRewardsPanel.transform as RectTransform).GetScreenRect(startLevelDialogCamera);

			highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(rewardsAreaRect, 1.6f, HighlightShape.RoundRect).
				SetupCharacter(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_monument_highlight_resources, CharacterSpeechPanelLocation.Middle);

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
