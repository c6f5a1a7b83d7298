/*
 * Forces a tap on the monument at node (1, 1, 20) without any speech. The camera focuses on it, a
 * round-rect highlight with a hand marker is awaited, and the monument dialog opens through
 * SelectMonumentCommand. Pinch zoom stays off from the start until the selection coroutine has
 * finished.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;

namespace alsanor.spiritbubbles.city
{
	public class ForceTapSecondMonumentTutorialCommand: BaseTutorialCommand
	{
		[Inject] public ICityEngine _cityEngine { private get; set; }

		protected override IEnumerator Run()
		{
			// setup: focus on monument
			NodePath focusedNodePath = new NodePath(1, 1, 20); 
			
			// Setup: disable city interaction
			_cityEngine.SetPinchZoomEnabled(false);

            // Focus on Building
            yield return _commandFactory.Get<FocusOnBuildingNodeCommand>().ExecuteAsync(focusedNodePath, 0.7f);

			// Highlight 
			Rect monumentRect = _cityEngine.ScreenRectOfBuildingNode(focusedNodePath);

			// There is no SetupCharacter call here, so only the area and the hand are configured.
			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(monumentRect, HighlightConstants.BUILDING_SCALE, HighlightShape.RoundRect).
				SetupHandInCenter();
			
			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			// Open Monument dialog
			yield return _commandFactory.Get<SelectMonumentCommand>().ExecuteAsync(focusedNodePath);

			// Cleanup and restore default
			_cityEngine.SetPinchZoomEnabled(true);
		}
	}
}
