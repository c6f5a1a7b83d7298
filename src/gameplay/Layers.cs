namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Physics layer names, as passed to LayerMask.NameToLayer. Each must match a layer of the
    /// project settings.
    /// </summary>
    public static class Layers
    {
        public const string DEFAULT = "Default";
        public const string GRID = "Grid";
        public const string BOUNCERS = "Bouncers";
        public const string SCREEN_TOP = "ScreenTop";
    }
}
