/*
 * Routes a tap on a city building to the handler for its building type and runs that handler's
 * dialog flow. HandleBuildingSelectedCommand looks up the type in CityModel and yields on the
 * matching Select command. Each handler plays a selection sound, then shows an already-built
 * dialog if the building is built, or a build dialog if it is not. A plain tap on a built factory
 * collects resources instead. A monument first offers an on-demand tutorial and may follow the
 * build with an end-of-content dialog or a guide to a new city.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
	public class HandleBuildingSelectedCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		public Coroutine ExecuteAsync(NodePath nodePath, BuildingSelectionType selectionType)
		{
			// The breadcrumb is added before dispatch, so it is recorded even when the switch
			// below throws for an unsupported type.
			SBDebug.AddBreadcrumb("HandleBuildingSelected " + nodePath.ToString());
			return StartCoroutine(Run (nodePath, selectionType));
		}

		private IEnumerator Run(NodePath nodePath, BuildingSelectionType selectionType)
		{
			BuildingType buildingType = _cityModel.GetBuildingType(nodePath);
			switch (buildingType)
			{
				case BuildingType.Monument:
					yield return _commandFactory.Get<SelectMonumentCommand> ().ExecuteAsync (nodePath);
					break;
				case BuildingType.Restaurant:
					yield return _commandFactory.Get<SelectRestaurantCommand> ().ExecuteAsync (nodePath);
					break;
				case BuildingType.Roadblock:
					yield return _commandFactory.Get<SelectRoadblockCommand> ().ExecuteAsync (nodePath);
					break;
				case BuildingType.Trader:
					yield return _commandFactory.Get<SelectTraderCommand> ().ExecuteAsync (nodePath);
					break;
				case BuildingType.Factory:
					// Only the factory receives the selection type, because it alone tells a tap
					// on the building apart from a tap on its upgrade button.
					yield return _commandFactory.Get<SelectFactoryCommand> ().ExecuteAsync (nodePath, selectionType);
					break;
				default:
					// Any other BuildingType value ends the coroutine with an exception.
					throw new UnityException ("Unsupported building type " + buildingType + " selected!");
			}
		}
	}

	public class SelectFactoryCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		[Inject]
		public ICityEngine _cityEngine { private get; set; }

		[Inject]
		public IBlockInputEngine _blockInputEngine { private get; set; }

		[Inject]
		public AuxEnginesHolder _auxScenesHolder { private get; set; }

		public Coroutine ExecuteAsync(NodePath nodePath, BuildingSelectionType selectionType)
		{
			return StartCoroutine (Run(nodePath, selectionType));
		}

		private IEnumerator Run(NodePath nodePath, BuildingSelectionType selectionType)
		{
			// An unbuilt factory ignores the selection type and always opens the build dialog; a
			// built one branches on it.
			if (_cityModel.IsBuildingBuilt (nodePath))
			{
				switch (selectionType)
				{
					case BuildingSelectionType.Building:
						// Building taps use the small button-click sound, while upgrade-button
						// taps and unbuilt factories use FACTORY_SELECTED.
						_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.UI.SMALL_BUTTON_CLICK, true);
						yield return _coroutineRunner.StartRoutine (CollectResources (nodePath));
						break;

					case BuildingSelectionType.UpgradeButton:
						_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.City.FACTORY_SELECTED, true);
						yield return _coroutineRunner.StartRoutine (ShowUpgradeDialog (nodePath));
						break;
					
					default:
						throw new UnityException ("Unknown selection type: " + selectionType);
				}
			}
			else
			{
				_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.City.FACTORY_SELECTED, true);
				yield return _coroutineRunner.StartRoutine (ShowUnbuiltDialog (nodePath));
			}
		}

		private IEnumerator CollectResources (NodePath nodePath)
		{
			// This freeze pairs with the unfreeze at the end of the method, which both branches
			// reach.
			_commandFactory.Get<FreezeResourceBarLabelsCommand>().Execute();

			CollectFactoryResourcesCommand collectResourcesCommand = _commandFactory.Get<CollectFactoryResourcesCommand> ();
			yield return collectResourcesCommand.ExecuteAsync (nodePath);

			// netResources is read only after the yield above, once the collect command has
			// finished.
			ResourceCollection collectedResources = collectResourcesCommand.netResources;

			if (!collectedResources.IsEmpty ())
			{
				BlockInputToken blockToken = _blockInputEngine.LockInput("CollectResources");
				// The city view is refreshed before the factory's screen rect is taken, and the
				// count-up starts from that rect's center. Input stays locked through the refresh,
				// the count-up and the label, and is released after the label.
				_cityEngine.UpdateCity (_cityModel);
				Rect factoryRect = _cityEngine.ScreenRectOfBuildingNode (nodePath);

				yield return _auxScenesHolder.resourceBarEngine.CountUpResources (collectedResources, factoryRect.center);

				Resource.Type factoryResourceType = _cityModel.GetFactoryResourceType (nodePath);
				// The label shows only the factory's own resource type. If 5 of that type and 2 of
				// another were collected, the label formats 5.
				int collectedAmount = collectedResources.GetAmountOfType (factoryResourceType);

				string plusString = L.Format (LocaKeys.GENERAL_plus_label, collectedAmount);
				_cityEngine.ShowInfoLabel (plusString, 1.0f, nodePath);
				_blockInputEngine.UnlockInput(blockToken);
			}
			else
			{
				// When nothing is collected, input is never locked and only the empty-tap label is
				// shown.
				_cityEngine.ShowInfoLabel (L.Format (LocaKeys.CITY_factory_tap_empty_label), 1.0f, nodePath);
			}

			_commandFactory.Get<UnfreezeResourceBarLabelsCommand>().Execute();
		}

		private IEnumerator ShowUpgradeDialog (NodePath nodePath)
		{
			yield return _commandFactory.Get<ShowBuildDialogCommand<UpgradeFactoryDialogRoot>> ().ExecuteAsync (nodePath);
		}

		private IEnumerator ShowUnbuiltDialog (NodePath nodePath)
		{
			yield return _commandFactory.Get<ShowBuildDialogCommand<BuildFactoryDialogRoot>> ().ExecuteAsync (nodePath);
		}
	}

	public class SelectMonumentCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		[Inject]
		public ContentService _contentService { private get; set; }

		public Coroutine ExecuteAsync(NodePath nodePath)
		{
			return StartCoroutine (Run(nodePath));
		}

		private IEnumerator Run(NodePath nodePath)
		{
			_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.City.MONUMENT_SELECTED, true);

			if (_cityModel.IsBuildingBuilt (nodePath))
			{
				yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>> ().ExecuteAsync (
					delegate(AlreadyBuiltDialogRoot dialog)
				{
						dialog.Configure (nodePath);
				}, null);
			}
			else
			{
				var onDemandTutorialCommand = _commandFactory.Get<TryShowingOnDemandTutorialCommand>();

				OnDemandTutorialContext tutorialContext = new OnDemandTutorialContext
				{
					isOpeningBuildMonumentScreen = true,
					nodePath = nodePath
				};

				// The command is kept in a local so DidShowTutorial can be read once it finishes.
				// If a tutorial was shown, the build dialog and everything after it are skipped.
				yield return onDemandTutorialCommand.ExecuteAsync(tutorialContext);

				if (onDemandTutorialCommand.DidShowTutorial == false)
				{
					// Show the build dialog to build the building
					yield return _commandFactory.Get<ShowBuildDialogCommand<BuildMonumentDialogRoot>>().ExecuteAsync(nodePath);

					// Built state is checked again after the build dialog returns, since the
					// building was unbuilt before it. End-of-content shows only when this monument
					// ends the last city. Otherwise, even when nothing was built,
					// IsGuideToNewCityRequiredCommand decides whether to guide the player on.
					bool isLastMonumentInLastCity = _cityModel.IsBuildingEndOfCity(nodePath) && _contentService.GetWorldCities().IsLastCity(nodePath.city);

					if (_cityModel.IsBuildingBuilt(nodePath) && isLastMonumentInLastCity)
					{
						yield return _commandFactory.Get<ShowModalDialogCommand<EndOfContentDialogRoot>>().ExecuteAsync(null, null);
					}
					else if (_commandFactory.Get<IsGuideToNewCityRequiredCommand>().Execute())
					{
						yield return _commandFactory.Get<GuidePlayerToNewCityCommand>().ExecuteAsync();
					}
				}
			}
		}
	}

	public class SelectRestaurantCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		public Coroutine ExecuteAsync(NodePath nodePath)
		{
			return StartCoroutine (Run(nodePath));
		}

		private IEnumerator Run(NodePath nodePath)
		{
			_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.City.RESTAURANT_SELECTED, true);

			// A restaurant has three outcomes: the already-built dialog, the build dialog when
			// there are enough builders, or the not-enough-builders dialog.
			if (_cityModel.IsBuildingBuilt (nodePath))
			{
				yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>> ().ExecuteAsync (
					delegate(AlreadyBuiltDialogRoot dialog)
					{
						dialog.Configure (nodePath);
					}, null
				);
			}
			else if (_cityModel.HasEnoughBuildersForBuilding (nodePath))
			{
				yield return _commandFactory.Get<ShowBuildDialogCommand<BuildRestaurantDialogRoot>> ().ExecuteAsync (nodePath);
			}
			else
			{
				yield return _commandFactory.Get<ShowBuildDialogCommand<RestaurantNotEnoughBuildersDialogRoot>> ().ExecuteAsync (nodePath);
			}
		}
	}

	public class SelectRoadblockCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		public Coroutine ExecuteAsync(NodePath nodePath)
		{
			return StartCoroutine (Run(nodePath));
		}

		private IEnumerator Run(NodePath nodePath)
		{
			_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.City.MONUMENT_SELECTED, true);

			if (_cityModel.IsBuildingBuilt (nodePath))
			{
				yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltDialogRoot>> ().ExecuteAsync (
					delegate(AlreadyBuiltDialogRoot dialog)
					{
						dialog.Configure (nodePath);
					}, null
				);
			}
			else
			{
				// Unlike the restaurant, the roadblock checks no builder count here and goes
				// straight to the build dialog.
				yield return _commandFactory.Get<ShowBuildDialogCommand<BuildRoadblockDialogRoot>> ().ExecuteAsync (nodePath);
			}
		}
	}

	public class SelectTraderCommand : BaseAsyncCommand
	{
		[Inject]
		public CommandFactory _commandFactory { private get; set; }

		[Inject]
		public CityModel _cityModel { private get; set; }

		public Coroutine ExecuteAsync(NodePath nodePath)
		{
			return StartCoroutine (Run(nodePath));
		}

		private IEnumerator Run(NodePath nodePath)
		{
			_commandFactory.Get<PlaySoundCommand> ().Execute (Sounds.City.TRADER_SELECTED, true);

			if (_cityModel.IsBuildingBuilt(nodePath))
			{
				// A built trader uses its own AlreadyBuiltTraderDialogRoot instead of the
				// AlreadyBuiltDialogRoot shared by monuments, restaurants and roadblocks.
				yield return _commandFactory.Get<ShowModalDialogCommand<AlreadyBuiltTraderDialogRoot>>().ExecuteAsync(
					(dialog) =>
					{
						dialog.Configure(nodePath);
					}, null
				);
			}
			else
			{
				yield return _commandFactory.Get<ShowBuildDialogCommand<TraderDialogRoot>> ().ExecuteAsync (nodePath);
			}
		}
	}
}
