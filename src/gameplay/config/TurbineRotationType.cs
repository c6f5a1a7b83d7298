namespace alsanor.spiritbubbles.gameplay.config
{
    /// <summary>
    /// Muzzle direction of a turbine; the value times 60 is its rotation in degrees.
    /// </summary>
    public enum TurbineRotationType
    {
        Rotation0 = 0,
        Rotation60,
        Rotation120,
        Rotation180,
        Rotation240,
        Rotation300
    }
}
