using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	/// <summary>
	/// Runs when the level after the first city's last monument unlocks: guides the player to the world hub.
	/// </summary>
	public class WorldHubAfterMonumentTutorialCommand : BaseTutorialCommand
	{
		[Inject] public CitySignals _citySignals { private get; set; }
		[Inject] public ApplicationSignals _applicationSignals { private get; set; }

		/// <summary>
		/// No speech here: the world hub's choose-next-city tutorial talks about the new city.
		/// </summary>
		protected override IEnumerator Run()
		{
			_citySignals.toUI.setWorldHubButtonEnabledSignal.Dispatch(true);
			CityRoot cityRoot = SceneRoot.GetInstance<CityRoot>();
			Rect worldButtonRect = (cityRoot.worldButton.transform as RectTransform).GetScreenRect(cityRoot.uiCamera);

			HighlightAreaRoot.Data highlightData = new HighlightAreaRoot.Data().
				SetupHighlightArea(worldButtonRect, 1.3f, HighlightShape.Circle).
				SetupHandInCenter();

			yield return _commandFactory.Get<HighlightScreenRectCommand>().ExecuteAsync(highlightData);

			_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.BIG_BUTTON_CLICK);
			_applicationSignals.loadWorldHubSignal.Dispatch();
		}
	}
}
