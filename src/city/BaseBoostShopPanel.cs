using System.Collections.Generic;
using Alsanor.Signals;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The boost choice in the start-level dialog; a tap on a boost raises boostClickedSignal.
    /// </summary>
    public abstract class BaseBoostShopPanel : MonoBehaviour
    {
        public Signal<BoostType> boostClickedSignal = new Signal<BoostType>();

        public abstract void Setup(IUserInventoryReadonly userInventory, BoostType recommendedBoostType, Dictionary<BoostType, bool> unlockedBoosts, Dictionary<BoostType, int> unlockLevels);

        public abstract Tween CreateAnimation();
    }
}
