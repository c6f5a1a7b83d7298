/*
 * Fills three boost shop items (RemoveHinge, BombRush and Fireball) from the player's inventory
 * and unlock data, then keeps their counts current. Setup must run first: it stores the inventory
 * that Update polls every frame. Unlocked items forward their button presses through
 * boostClickedSignal. CreateAnimation builds a staggered entrance sequence for the header and
 * items.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city{
public class BoostShopPanelWithOptions : BaseBoostShopPanel{

	public BoostShopPanelItem removeHingeBoostItem;
	public BoostShopPanelItem fireballBoostItem;
	public BoostShopPanelItem bombRushBoostItem;
	[Header("Animation")]
	public TMPro.TextMeshProUGUI headerText;
	IUserInventoryReadonly _userInventory;




	public override void Setup(IUserInventoryReadonly userInventory, BoostType recommendedBoostType, Dictionary<BoostType, bool> unlockedBoosts, Dictionary<BoostType, int> unlockLevels){
		SetupBoostItem(removeHingeBoostItem, BoostType.RemoveHinge, userInventory, recommendedBoostType, unlockedBoosts, unlockLevels);
		SetupBoostItem(bombRushBoostItem, BoostType.BombRush, userInventory, recommendedBoostType, unlockedBoosts, unlockLevels);
		SetupBoostItem(fireballBoostItem, BoostType.Fireball, userInventory, recommendedBoostType, unlockedBoosts, unlockLevels);
	}

	public override Tween CreateAnimation(){
		// The header fades in from zero alpha over 0.3 seconds while the items start at 0, 0.1 and
		// 0.2 seconds, so fireball animates before bomb rush.
		var sequence = DOTween.Sequence()
			.Insert(0, DOTween.To(
				() => headerText.alpha,
				(float a) => headerText.alpha = a,
				0, 0.3f
			).From())
			.Insert(0.0f, removeHingeBoostItem.CreateAnimation())
			.Insert(0.1f, fireballBoostItem.CreateAnimation())
			.Insert(0.2f, bombRushBoostItem.CreateAnimation());
		return sequence;
	}


	void SetupBoostItem(BoostShopPanelItem item, BoostType boostType, IUserInventoryReadonly userInventory, BoostType recommendedBoostType, Dictionary<BoostType, bool> unlockedBoosts, Dictionary<BoostType, int> unlockLevels){
		_userInventory = userInventory;
		// Both dictionaries must hold each boost type set up here, since the indexer throws on a
		// missing key.
		var isLocked = !unlockedBoosts[boostType];
		item.SetLocked(isLocked);
		// The recommendation badge shows only when the item is also unlocked.
		item.SetRecommended(boostType == recommendedBoostType && unlockedBoosts[boostType]);
		item.SetBoostType(boostType);
		item.SetBoostName(LocalizationHelpers.GetBoostNameForNarrowSpace(boostType));
		// Locked items get no listener, so pressing them dispatches nothing.
		if(!isLocked)
			item.buttonPressedSignal.AddListener(boostClickedSignal.Dispatch);
		item.SetUnlockLevel(unlockLevels[boostType]);
		UpdateBoostItemAmount(boostType, item);
	}

	void Update(){
		// This stays null until Setup runs, so counts are polled only after setup.
		if(_userInventory != null){
			UpdateBoostItemAmount(BoostType.RemoveHinge, removeHingeBoostItem);
			UpdateBoostItemAmount(BoostType.BombRush, bombRushBoostItem);
			UpdateBoostItemAmount(BoostType.Fireball, fireballBoostItem);

		}
	}




	void UpdateBoostItemAmount(BoostType boostType, BoostShopPanelItem item){
		item.SetAmount(_userInventory.GetBoostAmount(boostType));
	}

}

}
