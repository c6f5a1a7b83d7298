/*
 * Serializable per-level record of the highest tier beaten and the best score; the empty
 * constructor leaves both at 0.
 */
using System;

namespace alsanor.spiritbubbles.city
{
    [Serializable]
    public class LevelProgress
    {
        public int highestBeatenTier;
        public int highscore;

        public LevelProgress()
        {
        }

        public LevelProgress(int highestBeatenTier, int highscore)
        {
            this.highestBeatenTier = highestBeatenTier;
            this.highscore = highscore;
        }
    }
}
