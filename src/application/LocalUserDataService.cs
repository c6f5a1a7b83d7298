namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Keeps the user data in a local file.
    /// </summary>
    public class LocalUserDataService
    {
        public void Init()
        {
            throw new System.NotImplementedException("J8");
        }
    }
}
