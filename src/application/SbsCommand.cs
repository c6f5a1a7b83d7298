namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// One server-granted command: amount for the counting types, data for a message, a node path
    /// ("001-001-005") or a resource type name.
    /// </summary>
    [System.Serializable]
    public class SbsCommand
    {
        public SbsCommandType type;
        public int amount;
        public string data;
    }
}
