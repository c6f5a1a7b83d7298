namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Command built and injected once and then executed again and again, so frequent calls
    /// allocate nothing; each subclass declares its own Execute.
    /// </summary>
    public abstract class BaseNoAllocCommand
    {
    }
}
