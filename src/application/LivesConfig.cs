/*
 * Lives limits: the cap is extendedLivesMax once extended lives were bought, otherwise livesMax.
 * IsFull compares the current count with that cap, e.g. 3 lives without the purchase counts as
 * full.
 */
using System;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class LivesConfig : IConfig
    {
        public int livesMax = 3;
        public int extendedLivesMax = 5;
        public int incrementTimeIntervalSeconds = 300;

        public bool IsFull(ILivesModelReadonly livesModel)
        {
            // Uses >=, so a count above the cap also counts as full.
            return livesModel.GetLives() >= GetLivesMax(livesModel);
        }

        public int GetLivesMax(ILivesModelReadonly livesModel)
        {
            return livesModel.GetHasBoughtExtendedLives() ? extendedLivesMax : livesMax;
        }
    }
}
