namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a iron magnet, paired with its IronMagnetData by the engine that creates it.
    /// </summary>
    public class IronMagnetBehaviour : DataBehaviour<IronMagnetData>
    {
    }
}
