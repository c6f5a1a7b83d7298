namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Keeps the command bucket in a local file.
    /// </summary>
    public class LocalCommandBucketService
    {
        public void Init()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
