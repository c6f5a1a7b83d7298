/*
 * Serializable lists of unlocked feature ids and completed tutorial ids, both empty for a new
 * player.
 */
using System.Collections.Generic;

namespace alsanor.spiritbubbles.application
{
    [System.Serializable]
    public class TutorialsProgress
    {
        public List<string> featuresUnlocked = new List<string>();
        public List<string> tutorialsCompleted = new List<string>();
    }
}
