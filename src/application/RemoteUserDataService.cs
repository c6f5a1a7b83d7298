namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Keeps the user data in the server's key-value buckets.
    /// </summary>
    public class RemoteUserDataService
    {
        public void Init()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
