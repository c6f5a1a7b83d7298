using System;
using Alsanor.Signals;
using DG.Tweening;
using UnityEngine;
using alsanor.spiritbubbles.gameplay;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// One boost tile of BoostShopPanelWithOptions; a tap raises buttonPressedSignal with its boost.
    /// </summary>
    public class BoostShopPanelItem : MonoBehaviour
    {
        public Signal<BoostType> buttonPressedSignal = new Signal<BoostType>();

        public void SetLocked(bool isLocked)
        {
            throw new NotImplementedException("J11");
        }

        public void SetRecommended(bool isRecommended)
        {
            throw new NotImplementedException("J11");
        }

        public void SetBoostType(BoostType boostType)
        {
            throw new NotImplementedException("J11");
        }

        public void SetBoostName(string boostName)
        {
            throw new NotImplementedException("J11");
        }

        public void SetUnlockLevel(int unlockLevel)
        {
            throw new NotImplementedException("J11");
        }

        public void SetAmount(int amount)
        {
            throw new NotImplementedException("J11");
        }

        public Tween CreateAnimation()
        {
            throw new NotImplementedException("J11");
        }
    }
}
