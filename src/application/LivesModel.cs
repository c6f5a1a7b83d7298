using System;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Saved lives: the count, when the next life is added, and whether extended lives were
    /// bought.
    /// </summary>
    [Serializable]
    public class LivesModel : ILivesModelReadonly
    {
        public int lives;
        public DateTime nextIncrementTime;
        public bool hasBoughtExtendedLives;

        public int GetLives()
        {
            return lives;
        }

        public DateTime GetNextIncrementTime()
        {
            return nextIncrementTime;
        }

        public bool GetHasBoughtExtendedLives()
        {
            return hasBoughtExtendedLives;
        }
    }
}
