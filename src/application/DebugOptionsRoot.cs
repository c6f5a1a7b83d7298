/*
 * Drives the debug menu, which edits the player's saved data and app state through injected
 * services and commands. Awake attaches a handler to each button. OnPostConstruct fills the coins,
 * lives and cities fields and attaches their edit listeners. Several handlers change the user data
 * model, save it with SaveUserDataCommand and then dispatch loadCitySignal so the city reloads
 * with the new state. Sub-menus open as modal dialogs through ShowModalDialogCommand. The level
 * and background lists wait for the user's pick inside coroutines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class DebugOptionsRoot : ModalSceneRoot
	{
		/// <summary>
		/// PlayerPrefs key holding the background override index. When the key is absent, the
		/// getter reads -1.
		/// </summary>
		private const string PLAYER_PREFS_BACKGROUND_OVERRIDE = "PLAYER_PREFS_BACKGROUND_OVERRIDE";

		public Button closeButton;
		public Button syncButton;
		public Button videoAdsButton;

		[Space]
		public Button showListOfLevelsButton;
		public Button showListOfBackgroundsButton;
		public Button selectTutorialsToSkipButton;
		public Button showFeatureFlagsButton;
		public Button showAbTestsButton;
		public Button resetProgressButton;
		public InputField beatLevelsBranchField;
		public InputField beatLevelsFromField;
		public InputField beatLevelsToField;
		public InputField citiesUnlockedField;
		public List<Button> beatLevelsButtons;
		public List<Button> resourceCheatsButtons;
		public InputField coinsField;
		public InputField livesField;
		public Button setLivesToZeroButton;

		public Button showScreensButton;

		public Button newDailyChallengeButton;
		public Button winDailyChallengeButton;
		public Button almostOverDailyChallengeButton;

		public Button prepareAlsanorNetworkXLink;
		public Button showAlsanorNetworkXLink;

		/// <summary>
		/// Awake hides these in every environment other than PRODUCTION.
		/// </summary>
		public RectTransform[] elementsToHideInStaging;
		
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public ApplicationSignals _applicationSignals { private get; set; }

		[Inject]
		public ContentService _contentService { private get; set; }

		[Inject]
		public UserDataModel _userDataModel { private get; set; }

		[Inject]
		public IVideoAdsService _videoAdsService { private get; set; }

		[Inject]
		public IAlsanorNetworkXLinkService _alsanorNetworkService { private get; set; }

		void Awake()
		{
			closeButton.AddClickListener(HandleCloseButtonClicked);
			syncButton.AddClickListener(HandleSyncButtonClicked);
			videoAdsButton.AddClickListener(HandleVideoAdsButtonClicked);

			showListOfLevelsButton.AddClickListener(HandleShowListOfLevelsButtonClicked);
			showListOfBackgroundsButton.AddClickListener(HandleShowListOfBackgroundsButtonClicked);
			selectTutorialsToSkipButton.AddClickListener(HandleSelectTutorialsToSkipButtonClicked);
			showFeatureFlagsButton.AddClickListener(HandleShowFeatureFlagsButtonClicked);
			showAbTestsButton.AddClickListener(HandleShowAbTestsButtonClicked);
			resetProgressButton.AddClickListener(HandleResetProgressButtonClicked);
			showScreensButton.AddClickListener (HandleShowScreensButtonClicked);

			newDailyChallengeButton.AddClickListener (HandleNewDailyChallengeButtonClicked);
			winDailyChallengeButton.AddClickListener (HandleWinDailyChallengeButtonClicked);
			almostOverDailyChallengeButton.AddClickListener (HandleAlmostOverDailyChallengeButtonClicked);

			setLivesToZeroButton.AddClickListener (HandleSetLivesToZeroClicked);

			prepareAlsanorNetworkXLink.AddClickListener (HandlePrepareAlsanorNetworkXLinkClicked);
			showAlsanorNetworkXLink.AddClickListener (HandleShowAlsanorNetworkXLinkClicked);

			// Each iteration captures its own button, so every listener passes the button that was
			// clicked. The handler then uses the button's position in the list to pick the tier or
			// resource type.
			foreach (Button lambdaButton in beatLevelsButtons) {
				lambdaButton.onClick.AddListener (() => HandleBeatLevelsButton(lambdaButton));
			}

			foreach (Button lambdaButton in resourceCheatsButtons) {
				lambdaButton.onClick.AddListener (() => HandleGiveResourceButton(lambdaButton));
			}	

			if(SbsEnvironment.CurrentEnvironment != SbsEnvironment.Environment.PRODUCTION) {
				foreach (RectTransform elt in elementsToHideInStaging) {
					elt.gameObject.SetActive (false);
				}
			}
		}

		void Update() {
			// Polled every frame, so the show button becomes usable once an interstitial has
			// loaded and is disabled otherwise.
			showAlsanorNetworkXLink.interactable = _alsanorNetworkService.interstitialState == AlsanorNetworkXLinkService.State.HaveInterstitial;
		}

		private void HandleCloseButtonClicked() {
			Dismiss();
		}

		private void HandleSyncButtonClicked() {
			_applicationSignals.loadCitySignal.Dispatch(null);
		}

		private void HandleVideoAdsButtonClicked() {
			// The reward callback only logs the currency and amount. Nothing is credited here.
			_videoAdsService.ShowAd ((string currencyId, int amount) => {
				Debug.Log("HandleVideoAdsButtonClicked, currency=" + currencyId + ", amount=" + amount);
			});
		}

		public override void OnPostConstruct()
		{
			coinsField.text = this._userDataModel.inventory.coins.ToString();
			// Text that does not parse, such as an empty field while typing, keeps the current
			// coins. The user data is still saved on every change.
			coinsField.onValueChanged.AddListener (delegate(string value) {
				int valueInt = 0;
				if (!int.TryParse(value, out valueInt)) {
					valueInt = _userDataModel.inventory.coins;
				}
				_userDataModel.inventory.coins = valueInt;
				_commandFactory.Get<SaveUserDataCommand>().Execute();
			});

			livesField.text = _userDataModel.inventory.livesModel.GetLives ().ToString();
			// Lives are changed through the life commands instead of being assigned, so each added
			// or spent life goes through the normal lives logic.
			livesField.onValueChanged.AddListener(delegate(string value) {
				int oldLives = _userDataModel.inventory.livesModel.GetLives();
				int valueInt = 0;
				if (!int.TryParse(value, out valueInt)){
					valueInt = oldLives;
				}

				// Example: the field changes to 5 while there are 2 lives, so difference is 3 and
				// AddLiveCommand runs three times with the current UTC time.
				int difference = valueInt - oldLives;
				if (difference > 0) {
					for (int i = 0, count = difference; i < count; i++) {
						_commandFactory.Get<AddLiveCommand>().Execute(DateTime.UtcNow);
					}
				} else if(difference < 0) {
					// Spending is capped at the lives owned. Example: there are 3 lives and the
					// field reads -2, so difference is -5 and min(3, 5) spends 3.
					int spentLives = Mathf.Min (oldLives, -1 * difference);
					for (int i = 0; i < spentLives; i++) {
						_commandFactory.Get<TrySpendingLifeCommand>().ExecuteAsync(null, false, "debug");
					}
				}
			});

			citiesUnlockedField.text = _userDataModel.progress.worldProgress.citiesUnlocked.ToString();
			// Unparseable text keeps the current count. The value is saved without any range
			// check.
			citiesUnlockedField.onValueChanged.AddListener(delegate(string value) {
				int valueInt = 0;
				if (!int.TryParse(value, out valueInt)) {
					valueInt = _userDataModel.progress.worldProgress.citiesUnlocked;
				}
				_userDataModel.progress.worldProgress.citiesUnlocked = valueInt;
				_commandFactory.Get<SaveUserDataCommand>().Execute();
			});

			// Video ad status changes are only logged.
			_videoAdsService.VideoAdsStatusUpdatedSignal.AddListener (
				(state) => {
					Debug.Log(state);
				}
			);
		}

		private void HandleShowListOfLevelsButtonClicked()
		{
			StartCoroutine(ShowListOfLevelsRoutine());
		}

		private IEnumerator ShowListOfLevelsRoutine()
		{
			List<string> listOfLevels = _contentService.GetCurrentCityContent().GetLevels();
			ShowModalDialogCommand<GenericListRoot, GenericListRoot.UserAction> command = _commandFactory.Get<ShowModalDialogCommand<GenericListRoot, GenericListRoot.UserAction>>();
			// The coroutine waits here until the list dialog closes.
			yield return command.ExecuteAsync((root) => {
				root.Configure(listOfLevels);
			});

			var selectedItem = command.UserAction.selectedItem;
			// A null selection means the user picked nothing, so no level starts.
			if(selectedItem != null) {
				GameplayStartParameters data = new GameplayStartParameters();
				data.levelName = selectedItem;
				_applicationSignals.loadGameplaySignal.Dispatch(data);
			}
		}

		/// <summary>
		/// Backgrounds override stored in PlayerPrefs. -1 means none, and 0 and above index into
		/// the current city's gameplay backgrounds.
		/// </summary>
		static public int CurrentBackgroundsOverride {
			get {
				// Returns the currently set backgrounds override value, where -1 means not set (fallback to default from city model)
				return PlayerPrefs.GetInt (PLAYER_PREFS_BACKGROUND_OVERRIDE, -1);
			}

			private set {
				PlayerPrefs.SetInt (PLAYER_PREFS_BACKGROUND_OVERRIDE, value);
				// Saves to disk immediately, so the override survives a restart.
				PlayerPrefs.Save ();
			}
		}

		private void HandleShowListOfBackgroundsButtonClicked()
		{
			StartCoroutine (ShowListOfBackgroundsRoutine ());
		}

		private IEnumerator ShowListOfBackgroundsRoutine()
		{
			var contentListOfBackgrounds = _contentService.GetCurrentCityContent().GetGameplayBackgrounds ();

			// Create copy of the string list, so we can display the current overridden backgrounds in the UI, without modifying the actual content
			var displayListOfBackgrounds = contentListOfBackgrounds.ConvertAll (s => (string)s.Clone ());

			// Insert in the start of the display list just the option to clear/remove any override, therefore bringing back the default
			displayListOfBackgrounds.Insert (0, "None");

			// Update display label of selected backgrounds (index 0 is the "None" that we just inserted, that's why we add 1 in the index, it will affect the actual override ids though)
			int currentOverrideIndexInList = CurrentBackgroundsOverride + 1;
			// A stored index beyond the current city's list gets no "(Current)" label. Example: an
			// override of 5 with 3 backgrounds gives position 6, which is outside a 4-entry list.
			if (currentOverrideIndexInList >= 0 && currentOverrideIndexInList < displayListOfBackgrounds.Count) {
				string itemUnchanged = displayListOfBackgrounds [currentOverrideIndexInList];
				displayListOfBackgrounds [currentOverrideIndexInList] = itemUnchanged + " (Current)";
			}

			ShowModalDialogCommand<GenericListRoot, GenericListRoot.UserAction> command = _commandFactory.Get<ShowModalDialogCommand<GenericListRoot, GenericListRoot.UserAction>>();
			yield return command.ExecuteAsync((root) => {
				root.Configure(displayListOfBackgrounds);
			});

			var selectedItem = command.UserAction.selectedItem;
			if(selectedItem != null) {
				// The search compares display strings, so the entry with the "(Current)" suffix
				// still matches. If two names are equal, the first one wins.
				int index = displayListOfBackgrounds.FindIndex (i => i == selectedItem);
				if (index != -1) {
					// Subtract one to the index, therefore making "None" (first item in the list) have an index of -1, which means the default/no override
					CurrentBackgroundsOverride = index - 1;
				}
			}
		}

		private void HandleSelectTutorialsToSkipButtonClicked()
		{
			StartCoroutine(ShowTutorialsRootRoutine());
		}

		private IEnumerator ShowTutorialsRootRoutine()
		{
			// Waiting here only ends the coroutine once the tutorials dialog closes. Nothing
			// follows.
			yield return _commandFactory.Get<ShowModalDialogCommand<DebugOptionsTutorialsRoot>>().ExecuteAsync();
		}

		private void HandleShowFeatureFlagsButtonClicked()
		{
			// The dialog is not awaited, since nothing here depends on it closing.
			_commandFactory.Get<ShowModalDialogCommand<DebugOptionsFeatureFlagsRoot>>().ExecuteAsync();
		}

		private void HandleShowAbTestsButtonClicked()
		{
			_commandFactory.Get<ShowModalDialogCommand<DebugOptionsABTestsRoot>>().ExecuteAsync();
		}

		private void HandleResetProgressButtonClicked()
		{
			// Replaces all progress with a fresh object, saves it, and only then reloads the city,
			// so the reload sees the reset state.
			_userDataModel.progress = new UserProgress();
			_commandFactory.Get<SaveUserDataCommand>().Execute();
			_applicationSignals.loadCitySignal.Dispatch(null);
		}

		/// <summary>
		/// Beats the levels from..to of the branch in the current city, up to the tier of the button
		/// (the first button beats tier 1), then reloads the city.
		/// </summary>
		private void HandleBeatLevelsButton(Button sender)
		{
			int cityIndex = _userDataModel.progress.worldProgress.currentCity;
			// All three fields must hold integers, or int.Parse throws before any progress is
			// written.
			int branch = int.Parse(beatLevelsBranchField.text);
			int start = int.Parse(beatLevelsFromField.text);
			int end = int.Parse(beatLevelsToField.text);

			// The button's position in the list sets the first LevelProgress value. Example: the
			// second button gives 2.
			int multiply = beatLevelsButtons.IndexOf(sender) + 1;
			// Example: with from 1 and to 3, levels 1, 2 and 3 of the branch are set. If from is
			// greater than to, nothing is set, but the save and reload still run.
			for (int level = start; level <= end; level++)
			{
				_commandFactory.Get<alsanor.spiritbubbles.gameplay.SetLevelProgressCommand>().Execute(
					new alsanor.spiritbubbles.city.NodePath(cityIndex, branch, level), new alsanor.spiritbubbles.city.LevelProgress(multiply, 0));
			}
			_commandFactory.Get<SaveUserDataCommand>().Execute();
			_applicationSignals.loadCitySignal.Dispatch(null);
		}

		protected override bool HandleBackButton() {
			// The back button closes the menu the same way the close button does.
			HandleCloseButtonClicked ();
			return true;
		}

		void HandleGiveResourceButton(Button sender) {
			Resource.Type typ = Resource.Type.Common;
			int type = resourceCheatsButtons.IndexOf (sender);
			// Position 1 gives Rare and 2 gives Epic. Position 0 and any other position keep
			// Common.
			switch(type) {
			case 1:
				typ = Resource.Type.Rare;
				break;
			case 2:
				typ = Resource.Type.Epic;
				break;
			}

			// Each press awards 1000 of the chosen type through the normal award command.
			Resource resource = new Resource (typ, 1000);
			ResourceCollection resourceCollection = new ResourceCollection ();
			resourceCollection.AddResource (resource);

			_commandFactory.Get<alsanor.spiritbubbles.gameplay.AwardGatheredResourcesCommand> ().Execute (resourceCollection);
		}

		private void HandleShowScreensButtonClicked() {
			_applicationSignals.loadListOfScreensSignal.Dispatch ();
		}

		private void HandleNewDailyChallengeButtonClicked() {
			// Creates a fresh challenge and replaces the current one, whether or not it was
			// active.
			_userDataModel.inventory.dailyChallengeModel =
				_commandFactory.Get<alsanor.spiritbubbles.city.SetupNewDailyChallengeModelCommand> ().Execute ();
			_applicationSignals.loadCitySignal.Dispatch (null);
		}

		private void HandleWinDailyChallengeButtonClicked() {
			// An inactive challenge is replaced first, so the change below applies to a live
			// challenge.
			if (!_userDataModel.inventory.dailyChallengeModel.IsActive ()) {
				_userDataModel.inventory.dailyChallengeModel =
					_commandFactory.Get<alsanor.spiritbubbles.city.SetupNewDailyChallengeModelCommand> ().Execute ();
			}
			// Emptying the remaining nodes leaves the challenge with nothing left to clear.
			_userDataModel.inventory.dailyChallengeModel.remainingNodes.Clear ();
			_applicationSignals.loadCitySignal.Dispatch (null);
		}

		private void HandleAlmostOverDailyChallengeButtonClicked() {
			if (!_userDataModel.inventory.dailyChallengeModel.IsActive ()) {
				_userDataModel.inventory.dailyChallengeModel =
					_commandFactory.Get<alsanor.spiritbubbles.city.SetupNewDailyChallengeModelCommand> ().Execute ();
			}
			// Sets the refresh to one minute from now in local time, unlike the UTC time used for
			// lives.
			_userDataModel.inventory.dailyChallengeModel.refreshTime = DateTime.Now.AddMinutes (1);
			_applicationSignals.loadCitySignal.Dispatch (null);
		}

		private void HandleSetLivesToZeroClicked() {
			// Changing the text fires the lives field listener set in OnPostConstruct, which
			// spends every current life.
			livesField.text = "0";
		}

		private void HandlePrepareAlsanorNetworkXLinkClicked() {
			// Loading the interstitial here is what Update waits for before enabling the show
			// button.
			_alsanorNetworkService.RequestXLinkInterstitial ();
		}

		private void HandleShowAlsanorNetworkXLinkClicked() {
			_alsanorNetworkService.ShowXLinkInterstitial ();
		}
	}
}
