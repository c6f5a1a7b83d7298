namespace alsanor.spiritbubbles.foundation
{
    /// <summary>
    /// Synchronous command. It is got through CommandFactory, which injects it; each subclass
    /// declares its own Execute.
    /// </summary>
    public abstract class BaseCommand
    {
    }
}
