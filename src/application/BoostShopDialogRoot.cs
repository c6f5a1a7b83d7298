/*
 * Runs the modal shop where the player buys packs of one boost type with coins.
 * SetupWithExistingTrackingFlow must be called before use: it stores the boost type, gameplay flag
 * and tracking data, logs the Show funnel step, builds up to three rows from BoostShopConfig and
 * starts loading the boost's tutorial animation. Clicking a row runs BuyItemRoutine, which pays
 * through SpendCoinsCommand and, on success, adds the boosts. Close and back dismiss with Cancel,
 * and the coins button either dismisses with BuyCoins or opens a coin shop.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using JetBrains.Annotations;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.application
{
	public class BoostShopDialogRoot : AnimatedModalSceneRoot<BoostShopDialogRoot.UserAction>
	{
		/// <summary>
		/// Result passed to Dismiss: Cancel from close or back, Buy after a paid purchase, BuyCoins
		/// when a TabbedShopRoot already exists.
		/// </summary>
		public enum UserAction
		{
			Cancel,
			Buy,
			BuyCoins
		}

		/// <summary>
		/// Most rows shown; fewer config entries only log an error.
		/// </summary>
		private const int ITEM_COUNT = 3;

		private readonly List<BoostShopItem> shopItems = new List<BoostShopItem>();

		public Camera uiCamera;

		public CoinsLabel coinsLabel;

		public Button coinsButton;

		public Button closeButton;

		public BoostShopItem shopItemPrefab;

		public Transform animationRootAnchor;

		public TextMeshProUGUI headerLabel;

		public TextMeshProUGUI descriptionLabel;

		public Image headerBoostIcon;

		private TutorialSceneAnimator _sceneAnimator;

		private BoostType _boostType;

		private bool _inGameplay;

		private HardCurrencyFlowTrackingData _hardCurrencyFlowTrackingData;

		[Inject]
		public UserDataModel _userDataModel
		{
			private get;
			set;
		}

		[Inject]
		public CommandFactory _commandFactory
		{
			private get;
			set;
		}

		[Inject]
		public ConfigService _configService
		{
			private get;
			set;
		}

		[Inject]
		public CoroutineRunner _coroutineRunner
		{
			private get;
			set;
		}

		[Inject]
		public IBoostDescriptionConfig _boostDescriptionConfig
		{
			private get;
			set;
		}

		public override void OnPostConstruct()
		{
			base.OnPostConstruct();
			// The prefab stays in the layout as a hidden template, and the rows are clones placed
			// under the same parent.
			shopItemPrefab.gameObject.SetActive(value: false);
			closeButton.AddClickListener(delegate
			{
				HandleCloseButton();
			});
		}

		/// <summary>
		/// Unlike the close button, back dismisses without logging the Cancel funnel step.
		/// </summary>
		protected override bool HandleBackButton()
		{
			Dismiss(UserAction.Cancel);
			return true;
		}

		public override void SetZIndex(int zIndex)
		{
			base.SetZIndex(zIndex);
			// Camera depth follows the z-index, e.g. z-index 5 gives depth 5 plus
			// CANVAS_Z_INDEX_OFFSET.
			uiCamera.depth = zIndex + CANVAS_Z_INDEX_OFFSET;
		}

		/// <summary>
		/// Builds new hard-currency tracking data whose type comes from the boost, for callers that
		/// start a flow here, then continues as the existing-flow setup.
		/// </summary>
		public void SetupWithNewTrackingFlow(BoostType boostType, bool inGameplay, string flowForTracking, [Optional] [CanBeNull] TierPath locationInCity)
		{
			HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData = new HardCurrencyFlowTrackingData(TrackingConstants.HardCurrency.Types.ForBoost(boostType), flowForTracking, inGameplay, locationInCity);
			SetupWithExistingTrackingFlow(boostType, inGameplay, hardCurrencyFlowTrackingData);
		}

		/// <summary>
		/// The tracking data is kept so every later funnel step (Cancel, CoinsButton,
		/// ChooseProduct) reports into the same flow.
		/// </summary>
		public void SetupWithExistingTrackingFlow(BoostType boostType, bool inGameplay, HardCurrencyFlowTrackingData hardCurrencyFlowTrackingData)
		{
			_boostType = boostType;
			_inGameplay = inGameplay;
			_hardCurrencyFlowTrackingData = hardCurrencyFlowTrackingData;
			_commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Show);
			SetupCoinsButton();
			BoostShopConfig config = _configService.GetConfig<BoostShopConfig>();
			List<string> displayOrder = config.GetDisplayOrder(_boostType);
			// Not fatal: with two config entries, two rows are built and the loop stops at
			// displayOrder.Count.
			if (ITEM_COUNT > displayOrder.Count)
			{
				SBDebug.LogError("Invalid boost shop config", "The display order of " + _boostType + " boosts has not enough items: " + displayOrder.Count);
			}
			// Creates up to three items in config display order. Add must come before
			// SetupShopItem, which looks the item up by this index.
			for (int i = 0; i < ITEM_COUNT && i < displayOrder.Count; i++)
			{
				string id = displayOrder[i];
				BoostShopItem boostShopItem = UnityEngine.Object.Instantiate(shopItemPrefab);
				boostShopItem.gameObject.SetActive(value: true);
				// worldPositionStays false keeps the prefab's local layout values under the new
				// parent.
				boostShopItem.transform.SetParent(shopItemPrefab.transform.parent, worldPositionStays: false);
				shopItems.Add(boostShopItem);
				SetupShopItem(i, config.GetBoostShopItemConfigForId(_boostType, id));
			}
			_coroutineRunner.StartRoutine(LoadAnimationSceneAndStartAnimationRoutine());
			LocalizeHeaderDescription(boostType);
			headerBoostIcon.sprite = GetSpriteForBoost();
		}

		/// <summary>
		/// Only the three real boost types have icons; None or an unknown value logs an error and
		/// returns null, so the images get no sprite.
		/// </summary>
		private Sprite GetSpriteForBoost()
		{
			Sprite result = null;
			switch (_boostType)
			{
			case BoostType.RemoveHinge:
			case BoostType.Fireball:
			case BoostType.BombRush:
				result = _boostDescriptionConfig.GetDescriptionForType(_boostType).icon;
				break;
			case BoostType.None:
			default:
				SBDebug.LogError("No valid button sprite for boost type", ((Enum)_boostType).ToString());
				break;
			}
			return result;
		}

		private void LocalizeHeaderDescription(BoostType boostType)
		{
			headerLabel.text = LocalizationHelpers.GetBoostHeader(boostType);
			descriptionLabel.text = LocalizationHelpers.GetBoostDescription(boostType);
		}

		/// <summary>
		/// Loads the boost's tutorial scene additively, moves its animator under
		/// animationRootAnchor and starts it, then destroys the loaded scene root; the animator is
		/// reparented before the destroy. Throws if loading yields no root.
		/// </summary>
		private IEnumerator LoadAnimationSceneAndStartAnimationRoutine()
		{
			LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot> command = _commandFactory.Get<LoadSceneAdditiveCommand<GameplayTutorialPopupAnimationSceneRoot>>();
			yield return command.ExecuteAsync(GetAnimationSceneName());
			GameplayTutorialPopupAnimationSceneRoot animationSceneRoot = command.LoadedSceneRoot;
			if ((bool)animationSceneRoot)
			{
				_sceneAnimator = animationSceneRoot.sceneAnimator;
				_sceneAnimator.transform.SetParent(animationRootAnchor, worldPositionStays: false);
				_sceneAnimator.StartAnimationAndGetDuration();
				UnityEngine.Object.Destroy(animationSceneRoot.gameObject);
				yield break;
			}
			throw new UnityException("Loaded tutorial animation scene does not contain a valid AnimationSceneRoot.");
		}

		private void SetupCoinsButton()
		{
			coinsLabel.SetupWithUserInventory(_userDataModel.GetInventory());
			coinsButton.AddClickListener(delegate
			{
				HandleCoinsButton();
			});
		}

		private void HandleCloseButton()
		{
			_commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.Cancel);
			Dismiss(UserAction.Cancel);
		}

		private void HandleCoinsButton()
		{
			_commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.CoinsButton);
			// If a TabbedShopRoot is already open, this dialog just dismisses with BuyCoins;
			// otherwise it opens the tab-less coin shop on top and stays open.
			if (SceneRoot.GetInstance<TabbedShopRoot>() != null)
			{
				Dismiss(UserAction.BuyCoins);
				return;
			}
			PaymentFlowTrackingData flowTrackingData = new PaymentFlowTrackingData(_hardCurrencyFlowTrackingData, false);
			_commandFactory.Get<ShowCoinsShopCommand>().ExecuteAsync(flowTrackingData, hideTabs: true);
		}

		private void SetupShopItem(int index, BoostShopItemConfig boostShopItemConfig)
		{
			BoostShopItem boostShopItem = shopItems[index];
			boostShopItem.SetAmount(boostShopItemConfig.amount);
			boostShopItem.SetPrice(boostShopItemConfig.price);
			boostShopItem.SetSprite(GetSpriteForBoost());
			// Each row's listener captures its own config, so a click buys that row's amount at
			// that row's price.
			boostShopItem.button.AddClickListener(delegate
			{
				_coroutineRunner.StartRoutine(BuyItemRoutine(boostShopItemConfig));
			});
		}

		/// <summary>
		/// Maps the boost type to its animation scene; None or unknown types throw, which ends the
		/// loading routine.
		/// </summary>
		private string GetAnimationSceneName()
		{
			string result = null;
			switch (_boostType)
			{
			case BoostType.RemoveHinge:
				result = "RemoveHingeBoostGameplayTutorialPopupAnimation";
				break;
			case BoostType.Fireball:
				result = "FireballBoostGameplayTutorialPopupAnimation";
				break;
			case BoostType.BombRush:
				result = "BombRushBoostGameplayTutorialPopupAnimation";
				break;
			case BoostType.None:
			default:
				throw new UnityException("No valid button boost type" + _boostType);
			}
			return result;
		}

		/// <summary>
		/// If spending fails, SpendCoinsCommand has already shown and awaited the out-of-coins
		/// shop, and this dialog stays open for another try.
		/// </summary>
		private IEnumerator BuyItemRoutine(BoostShopItemConfig boostShopItemConfig)
		{
			_hardCurrencyFlowTrackingData.ProductSelected(boostShopItemConfig.id, boostShopItemConfig.amount, boostShopItemConfig.price);
			_commandFactory.Get<TrackHardCurrencyFunnelCommand>().Execute(_hardCurrencyFlowTrackingData, HardCurrencyFunnelStep.ChooseProduct);
			SpendCoinsCommand spendCoinsCommand = _commandFactory.Get<SpendCoinsCommand>();
			yield return spendCoinsCommand.ExecuteAsync(boostShopItemConfig.price, _hardCurrencyFlowTrackingData);
			if (spendCoinsCommand.WasSuccessful)
			{
				_commandFactory.Get<PlaySoundCommand>().Execute(Sounds.UI.PURCHASE_SUCCESFULL);
				_commandFactory.Get<ModifyBoostAmountCommand>().Setup(_boostType, boostShopItemConfig.amount).Execute();
				if (_inGameplay)
				{
					// Inside gameplay the purchase also goes into game statistics, counting the
					// price as coins spent, and the dialog closes at once.
					_commandFactory.Get<AddBoughtBoostToGameStatisticsCommand>().Execute(_boostType, boostShopItemConfig.amount, boostShopItemConfig.price);
					Dismiss(UserAction.Buy);
					yield break;
				}
				// Outside gameplay the dismissal goes through DismissOnResume, and the
				// purchase-successful dialog is shown and awaited.
				DismissOnResume(UserAction.Buy);
				yield return _commandFactory.Get<ShowModalDialogCommand<PurchaseSuccessfulRoot>>().ExecuteAsync();
			}
		}
	}
}
