/*
 * Tutorial that introduces construction sites and level tiers, and its FeatureUnlocks names both
 * features. It refreshes the city view, locks pinch zoom and highlights the restaurant site at (1,
 * 1, 9) with raccoon speech. It then highlights level node (1, 1, 6) and starts the
 * level-selection flow. While that flow is in progress, it waits for the start-level dialog,
 * explains tiers and highlights the dialog's rewards panel. Only then does it wait for the level
 * flow to end and restore zoom. Funnel events mark each step.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
    public class ConstructionSitesAndMultipleTiersTutorialCommand : BaseTutorialCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        [Inject]
        public CityModel _cityModel { private get; set; }

        /// <summary>
        /// A new list is built on each read, so changes a caller makes to it are not seen by later
        /// reads.
        /// </summary>
        public override List<string> FeatureUnlocks
        {
            get
            {
                var features = new List<string>();
                features.Add(UnlockableFeatures.CONSTRUCTION_SITES);
                features.Add(UnlockableFeatures.TIERS);
                return features;
            }
        }

        protected override IEnumerator Run()
        {
            // The city view is synced with the model before any node is focused or measured.
            _cityEngine.UpdateCity(_cityModel);
            _cityEngine.SetPinchZoomEnabled(false);
            var focusedNodePath = new NodePath(1, 1, 9);
            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

            var constructionSiteRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);

            var highlightData = new HighlightAreaRoot.Data().SetupHighlightArea(constructionSiteRect, HighlightConstants.BUILDING_SCALE, HighlightShape.RoundRect).SetupCharacter(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_restaurant_site_appears, CharacterSpeechPanelLocation.Bottom);

            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.restaurant_info_tapped);
            yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_restaurant_concept, true);
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.restaurant_info_continue);

            focusedNodePath = new NodePath(1, 1, 6);
            yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

            var levelNodeRect = _cityEngine.ScreenRectOfLevelNode(focusedNodePath);

            highlightData = new HighlightAreaRoot.Data().SetupHighlightArea(levelNodeRect, HighlightConstants.LEVEL_NODE_SCALE, HighlightShape.Circle).SetupHandInCenter();
            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level6_2_tapped);
            
            // The level-selection flow is kept as a handle instead of being yielded, so the dialog
            // steps below run while it is in progress. It is waited on only at the end.
            var levelSelectedCommandRoutine = _commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(focusedNodePath);

            var waitForStartDialogLoading = _commandFactory.Get<WaitForAnimatedSceneToAppearCommand<CityStartLevelDialogRoot>>();
            yield return waitForStartDialogLoading.ExecuteAsync();
            // This is read only after the wait, once the dialog scene root has loaded.
            var startLevelDialogRoot = waitForStartDialogLoading.LoadedSceneRoot;

            yield return _commandFactory.Get<ShowCharacterSpeechCommand>().ExecuteAsync(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_tiers_concept, true);

            var startLevelDialogCamera = startLevelDialogRoot.canvas.worldCamera;
            // The panel rect is converted to screen space with the dialog canvas's own world
            // camera, not the city camera.
            var rewardsPanelRect = (startLevelDialogRoot.rewardsPanel.transform as RectTransform).GetScreenRect(startLevelDialogCamera);

            highlightData = new HighlightAreaRoot.Data().SetupHighlightArea(rewardsPanelRect, 1.1f, HighlightShape.RoundRect).SetupCharacter(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_tiers_ui, CharacterSpeechPanelLocation.Bottom);
            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
            _commandFactory.Get<TrackFunnelCommand>().Execute(FunnelStep.level6_2_stage_info);

            yield return levelSelectedCommandRoutine;
            _cityEngine.SetPinchZoomEnabled(true);
        }
    }
}
