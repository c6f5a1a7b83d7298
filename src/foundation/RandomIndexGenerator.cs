using System;

namespace alsanor.spiritbubbles.foundation
{
    public static class RandomIndexGenerator
    {
        /// <summary>
        /// A random index among the valid entries, each drawn in proportion to its weight. When the
        /// valid weights sum to zero, every valid entry is equally likely.
        /// </summary>
        public static int GetIndex(float[] weights, bool[] valid)
        {
            float totalWeight = 0f;
            int validCount = 0;
            for (int i = 0; i < weights.Length; i++)
            {
                if (valid[i])
                {
                    totalWeight += weights[i];
                    validCount++;
                }
            }
            if (validCount == 0)
            {
                throw new ArgumentException("No valid index to choose from");
            }

            if (totalWeight <= 0f)
            {
                int pick = UnityEngine.Random.Range(0, validCount);
                for (int i = 0; i < weights.Length; i++)
                {
                    if (valid[i] && pick-- == 0)
                    {
                        return i;
                    }
                }
            }

            float draw = UnityEngine.Random.Range(0f, totalWeight);
            int lastValid = -1;
            for (int i = 0; i < weights.Length; i++)
            {
                if (!valid[i])
                {
                    continue;
                }
                lastValid = i;
                draw -= weights[i];
                if (draw < 0f)
                {
                    return i;
                }
            }
            // The draw can reach the total through rounding; the last valid entry takes it.
            return lastValid;
        }
    }
}
