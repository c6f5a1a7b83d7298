namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// Colour slots of a level. The values are used as array indices (spawning probabilities,
    /// gathered bubble counts), so they run from 0 without gaps; GatheredResourcesModel holds 5.
    /// </summary>
    public enum ColorGroup
    {
        Group1 = 0,
        Group2,
        Group3,
        Group4,
        Group5
    }
}
