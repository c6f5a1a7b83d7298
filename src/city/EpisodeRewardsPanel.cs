/*
 * Fills the start-level dialog's tier list from a level's one-time rewards and animates it in.
 * Configure adds runtime-built entries when the config has more tiers than the panel holds. It
 * then sets every entry from the same currentTier and areAllTiersBeaten flags and reparents the
 * particle system under the current tier's root. StartParticles and StopParticles act on that
 * system wherever Configure last placed it.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// The one-time rewards of a level's tiers in the start-level dialog, one entry per tier, with
    /// the builder and daily challenge item won there. Beaten tiers show no reward; the particles
    /// mark the tier played next.
    /// </summary>
    public class EpisodeRewardsPanel : MonoBehaviour
    {
        /// <summary>
        /// The UI parts of one tier; entries made by CreateEntry at runtime get bare components
        /// with no sprite or layout set.
        /// </summary>
        [Serializable]
        public class Entry
        {
            public Transform root;
            public TextMeshProUGUI coinsLabel;
            public Image builderIcon;
            public Image dailyChallengeItemIcon;
        }

        public List<Entry> entries = new List<Entry>();
        public ParticleSystem currentTierParticles;

        public void Configure(List<LevelTierRewards> oneTimeRewards, Dictionary<int, BuilderTierConfig> buildersPresence, int currentTier, bool areAllTiersBeaten, bool isGoingToBeDaily, int dailyChallengeItemType)
        {
            // Entries are never removed, so a later call with fewer tiers only hides the extra
            // entries in the loop below.
            while (entries.Count < oneTimeRewards.Count)
            {
                entries.Add(CreateEntry(entries.Count + 1));
            }
            for (int i = 0; i < entries.Count; i++)
            {
                int tier = i + 1;
                Entry entry = entries[i];
                bool isShown = i < oneTimeRewards.Count;
                // A tier below currentTier counts as beaten; with currentTier 3, tiers 1 and 2
                // show no coins and no builder icon, tier 3 still does.
                bool isBeaten = areAllTiersBeaten || tier < currentTier;
                entry.root.gameObject.SetActive(isShown);
                entry.coinsLabel.text = isShown && !isBeaten ? L.FormatNumber(oneTimeRewards[i].coins) : string.Empty;
                entry.builderIcon.gameObject.SetActive(isShown && !isBeaten && buildersPresence.ContainsKey(tier));
                // The daily challenge item appears only on the tier about to be played, and on
                // none once every tier is beaten.
                entry.dailyChallengeItemIcon.gameObject.SetActive(isShown && isGoingToBeDaily && tier == currentTier && !areAllTiersBeaten);
            }
            // An out-of-range currentTier, such as 0, leaves the particles under whatever entry
            // they were parented to before.
            if (currentTier >= 1 && currentTier <= entries.Count)
            {
                currentTierParticles.transform.SetParent(entries[currentTier - 1].root, false);
            }
        }

        public void StartParticles()
        {
            currentTierParticles.Play(true);
        }

        public void StopParticles()
        {
            currentTierParticles.Stop(true);
        }

        public Tween CreateAnimation()
        {
            Sequence sequence = DOTween.Sequence();
            for (int i = 0; i < entries.Count; i++)
            {
                // Each entry starts 0.1 s after the previous one and scales up from 0 over 0.3 s;
                // From makes the current scale the end value, and hidden entries are included too.
                sequence.Insert(i * 0.1f, entries[i].root.DOScale(0f, 0.3f).From().SetEase(Ease.OutBack));
            }
            return sequence;
        }

        private Entry CreateEntry(int tier)
        {
            Entry entry = new Entry();
            entry.root = CreateChild("Tier " + tier, transform).transform;
            entry.coinsLabel = CreateChild("coins", entry.root).AddComponent<TextMeshProUGUI>();
            entry.builderIcon = CreateChild("builder", entry.root).AddComponent<Image>();
            entry.dailyChallengeItemIcon = CreateChild("dailyChallengeItem", entry.root).AddComponent<Image>();
            return entry;
        }

        private static GameObject CreateChild(string childName, Transform parent)
        {
            GameObject child = new GameObject(childName, typeof(RectTransform));
            child.transform.SetParent(parent, false);
            return child;
        }
    }
}
