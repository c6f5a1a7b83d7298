/*
 * Holds the two sprites for one daily challenge item.
 */
using UnityEngine;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class DailyChallengeItemDescription
    {
        public Sprite hudIcon;
        public Sprite dailyChallengeDialogIcon;
    }
}
