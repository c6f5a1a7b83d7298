namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// The companion a level assigns. The named ones match the companion ids "PelicanGameplay",
    /// "PoodleGameplay" and "PandaGameplay".
    /// </summary>
    public enum Companion
    {
        None,
        Pelican,
        Poodle,
        Panda
    }
}
