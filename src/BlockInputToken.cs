namespace alsanor.spiritbubbles
{
    /// <summary>
    /// Handle of one input lock; unlocking it releases that lock only.
    /// </summary>
    public class BlockInputToken
    {
        public readonly string cause;

        public BlockInputToken(string cause)
        {
            this.cause = cause;
        }
    }
}
