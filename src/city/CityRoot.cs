/*
 * Scene root for the city screen. It turns its button clicks into dispatches on the city signals,
 * listens for a signal that shows or hides the world button, and starts the city flow through
 * CityStartupCommand. OnPostConstruct uses the injected services and signals, so it has to run
 * after injection.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public class CityRoot : SceneRoot
	{
		public Camera uiCamera;
		public Button settingsButton;
		public Button worldButton;
		public Button debugOptionsButton;
		public Button shopButton;
		public HelpshiftNotificationBadge notificationBadge;

		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public IHelpshiftService _helpshiftService { private get; set; }

		/// <summary>
		/// Returns the coroutine of CityStartupCommand, so the caller can yield on it until city
		/// startup finishes.
		/// </summary>
		public Coroutine Startup (GameplayResultsParameters gameplayResultsParameters)
		{
			return _commandFactory.Get<CityStartupCommand> ().ExecuteAsync (gameplayResultsParameters);
		}

		[Inject]
		public CitySignals _citySignals { private get; set; }

		public override void OnPostConstruct()
		{
			settingsButton.AddClickListener(HandleSettingsButtonPressed);
			debugOptionsButton.AddClickListener(HandleDebugOptionsPressed);
			worldButton.AddClickListener(HandleWorldButtonPressed);
			shopButton.AddClickListener(HandleShopButtonPressed);

			// The debug options button stays visible only in CI. The version panel also shows
			// in STAGING.
			if(SbsEnvironment.CurrentEnvironment != SbsEnvironment.Environment.CI)
			{
				debugOptionsButton.gameObject.SetActive(false);
			}

			notificationBadge.Setup(_helpshiftService);

			// The camera depth comes from a helper given this scene root, not from a value fixed
			// in the scene.
			uiCamera.depth = UICameraDepthHelper.GetUICameraDepthViaSceneRoot(this);

			// Lets other code show or hide the world button at runtime; the handler toggles the
			// button's GameObject.
			_citySignals.toUI.setWorldHubButtonEnabledSignal.AddListener(HandleSetWorldHubButtonEnabled);
		}

		private void HandleSettingsButtonPressed()
		{
			_citySignals.fromUI.settingsButtonPressedSignal.Dispatch();
		}

		private void HandleDebugOptionsPressed()
		{
			_citySignals.fromUI.debugButtonPressedSignal.Dispatch();
		}

		private void HandleWorldButtonPressed()
		{
			_citySignals.fromUI.worldButtonPressedSignal.Dispatch();
		}

		private void HandleShopButtonPressed()
		{
			_citySignals.fromUI.shopButtonPressedSignal.Dispatch();
		}

		private void HandleSetWorldHubButtonEnabled(bool isEnabled)
		{
			worldButton.gameObject.SetActive(isEnabled);
		}
	}
}
