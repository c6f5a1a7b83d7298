namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Reads the command bucket from the server.
    /// </summary>
    public class RemoteCommandBucketService
    {
        public void Init()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
