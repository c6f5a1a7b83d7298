/*
 * Tutorial that leads the player from the restaurant site to a level. It locks pinch zoom and
 * focuses building node (1, 1, 9). It highlights that node with raccoon speech and a hand pointer,
 * then waits for the restaurant selection flow. Finally it restores zoom, focuses level node (1,
 * 1, 10) and hands that node to the level-selection flow.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using UnityEngine;

namespace alsanor.spiritbubbles.city
{
    public class BuildRestaurantTutorialCommand : BaseTutorialCommand
    {
        [Inject]
        public ICityEngine _cityEngine { private get; set; }

        [Inject]
        public IBlockInputEngine _blockInputEngine { private get; set; }
        
        [Inject]
        public FeatureFlags _featureFlags { private get; set; }

        protected override IEnumerator Run()
        {
            var focusedNodePath = new NodePath(1, 1, 9);
            _cityEngine.SetPinchZoomEnabled(false);
            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

            // The rect is read after the focus coroutine finishes, so it reflects the camera's new
            // position.
            var constructionSiteRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);

            var highlightData = new HighlightAreaRoot.Data().SetupHighlightArea(constructionSiteRect, HighlightConstants.BUILDING_SCALE, HighlightShape.RoundRect).SetupCharacter(CharacterType.Raccoon, LocaKeys.TUTORIAL_speech_restaurant_ready, CharacterSpeechPanelLocation.Bottom).SetupHandInCenter();
            yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);
            yield return _commandFactory.Get<SelectRestaurantCommand>().ExecuteAsync(focusedNodePath);
            // Zoom is re-enabled before the level opens, so it stays locked only during the
            // highlight and the selection.
            _cityEngine.SetPinchZoomEnabled(true);
            yield return OpenLevel10();
        }

        IEnumerator OpenLevel10()
        {
            var level10Path = new NodePath(1, 1, 10);
            yield return _commandFactory.Get<FocusOnLevelNodeCommand>().ExecuteAsync(level10Path, 1f);
            yield return _commandFactory.Get<HandleLevelSelectedCommand>().ExecuteAsync(level10Path);
        }
    }
}
