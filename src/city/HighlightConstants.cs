namespace alsanor.spiritbubbles.city
{
    /// <summary>
    /// How much the tutorial highlight is enlarged around a map node's screen rect.
    /// </summary>
    public static class HighlightConstants
    {
        public const float BUILDING_SCALE = 1.1f;
        public const float LEVEL_NODE_SCALE = 1.3f;
    }
}
