namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Cities are counted from 1, so a new player is in city 1 with one city unlocked.
    /// </summary>
    [System.Serializable]
    public class WorldProgress
    {
        public int currentCity = 1;
        public int citiesUnlocked = 1;
        public int highestSeenCity = 1;
    }
}
