/*
 * Shows a single boost with its count, description and icon, styled by whether it is unlocked. The
 * boost is the recommended one, or RemoveHinge when none is recommended. Setup stores the
 * inventory and boost type that Update then reads every frame to refresh the count text.
 * CreateAnimation fades the whole canvas group in.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city{
public class BoostShopPanelWithSingleBoost : BaseBoostShopPanel{

	public TMPro.TextMeshProUGUI amountText;
	public TMPro.TextMeshProUGUI descriptionText;
	public Button button;
	public Image icon;
	public Image spinningRays;
	public Image lockIcon;
	public BoostDescriptionConfig boostDescriptionConfig;
	public Material lockedMaterial;
	public GameObject buyButton;

	[Header("Animation")]
	public CanvasGroup canvasGroup;
	IUserInventoryReadonly _userInventory;
	BoostType _boostType;

	public override void Setup(IUserInventoryReadonly userInventory, BoostType recommendedBoostType, System.Collections.Generic.Dictionary<BoostType, bool> unlockedBoosts, System.Collections.Generic.Dictionary<BoostType, int> unlockLevels){
		_userInventory = userInventory;
		// With no recommendation the panel shows RemoveHinge, and Update keeps that count current.
		if(recommendedBoostType == BoostType.None)
			recommendedBoostType = BoostType.RemoveHinge;
		_boostType = recommendedBoostType;
		// The dictionary must contain the chosen type, or the indexer throws.
		var   unlocked = unlockedBoosts[recommendedBoostType];
		amountText.text = L.Format(LocaKeys.GENERAL_x_label, userInventory.GetBoostAmount(recommendedBoostType));
		// Unlocked shows the recommendation text; locked shows the unlock hint with the required
		// level from unlockLevels.
		descriptionText.text = unlocked
			? L.Format(LocaKeys.CITY_start_level_recommended_boost_text)
			: L.Format(LocaKeys.CITY_start_level_unlock_first, unlockLevels[recommendedBoostType]);
		icon.sprite = GetSpriteForBoostType(recommendedBoostType);
		buyButton.SetActive(unlocked);
		button.interactable = unlocked;
		if(unlocked)
			button.onClick.AddListener(() => boostClickedSignal.Dispatch(recommendedBoostType));
		spinningRays.enabled = unlocked;
		lockIcon.enabled = !unlocked;
		amountText.enabled = unlocked;
		// A null material restores the default UI material, while locked icons use lockedMaterial.
		icon.material = unlocked
			? null
			: lockedMaterial;
	}

	public override Tween CreateAnimation(){
		// Fades from fully transparent to the group's current alpha over 0.3 seconds.
		return canvasGroup.DOFade(0f, 0.3f).From();
	}

	Sprite GetSpriteForBoostType(BoostType boostType){
		// Returns null, with a logged warning, when the config has no entry for the type.
		Sprite sprite = null;
		var config = boostDescriptionConfig.GetDescriptionForType(boostType);
		if(config != null){
		   sprite = config.icon;
		}else{
			SBDebug.LogWarning("No boost sprite found for boost type", boostType.ToString());
		}
		return sprite;
	}

	void Update(){
		if(_userInventory != null && _boostType != BoostType.None){
			amountText.text = L.Format(LocaKeys.GENERAL_x_label, _userInventory.GetBoostAmount(_boostType));
		}
	}

}
}
