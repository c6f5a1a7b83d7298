namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Marks a class that ConfigService serves.
    /// </summary>
    public interface IConfig
    {
    }
}
