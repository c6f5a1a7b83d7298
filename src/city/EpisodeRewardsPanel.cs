using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The one-time rewards of a level's tiers in the start-level dialog, one entry per tier, with
    /// the builder and daily challenge item won there.
    /// </summary>
    public class EpisodeRewardsPanel : MonoBehaviour
    {
        [Serializable]
        public class Entry
        {
            public Image builderIcon;
            public Image dailyChallengeItemIcon;
        }

        public List<Entry> entries = new List<Entry>();

        public void Configure(List<LevelTierRewards> oneTimeRewards, Dictionary<int, BuilderTierConfig> buildersPresence, int currentTier, bool areAllTiersBeaten, bool isGoingToBeDaily, int dailyChallengeItemType)
        {
            throw new NotImplementedException("J11");
        }

        public void StartParticles()
        {
            throw new NotImplementedException("J11");
        }

        public void StopParticles()
        {
            throw new NotImplementedException("J11");
        }

        public Tween CreateAnimation()
        {
            throw new NotImplementedException("J11");
        }
    }
}
