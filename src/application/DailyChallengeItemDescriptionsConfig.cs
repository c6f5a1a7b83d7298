using System.Collections.Generic;
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// The daily challenge items, addressed by index.
    /// </summary>
    public class DailyChallengeItemDescriptionsConfig : ScriptableObject, IDailyChallengeItemDescriptionsConfig
    {
        public List<DailyChallengeItemDescription> items = new List<DailyChallengeItemDescription>();

        public DailyChallengeItemDescription GetDescriptionByIndex(int index)
        {
            return items[index];
        }

        public int GetNumberOfItems()
        {
            return items.Count;
        }

        public int GetRandomIndex()
        {
            return Random.Range(0, items.Count);
        }

        /// <summary>
        /// A random index not in exclude. When every index is excluded, any index is picked.
        /// </summary>
        public int GetRandomIndex(List<int> exclude)
        {
            List<int> candidates = new List<int>();
            for (int i = 0; i < items.Count; i++)
            {
                if (!exclude.Contains(i))
                {
                    candidates.Add(i);
                }
            }
            if (candidates.Count == 0)
            {
                return GetRandomIndex();
            }
            return candidates[Random.Range(0, candidates.Count)];
        }
    }
}
