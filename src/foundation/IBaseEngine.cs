namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Marker interface with no members of its own.
    /// </summary>
    public interface IBaseEngine
    {
    }
}
