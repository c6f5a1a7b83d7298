namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// One wire of the level's logic: the output of block fromId feeds block toId.
    /// </summary>
    public class LogicLine
    {
        public int fromId;
        public int toId;
    }
}
