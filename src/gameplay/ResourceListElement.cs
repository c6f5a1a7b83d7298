using System;
using UnityEngine;

namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One entry of a price or resource list: an icon and an amount.
    /// </summary>
    public class ResourceListElement : MonoBehaviour
    {
        public void UpdateWithCoins(int amount, Sprite icon, bool isAnimated)
        {
            throw new NotImplementedException("J27");
        }
    }
}
