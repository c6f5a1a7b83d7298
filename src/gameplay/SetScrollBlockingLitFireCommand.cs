namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Lets the level scroll only as far as the torches lit so far allow: up to the delimiter of
    /// the first room not yet complete, or freely once every room is.
    /// </summary>
    public class SetScrollBlockingLitFireCommand : BaseNoAllocCommand
    {
        [Inject]
        public FireObjectiveModel _fireObjectiveModel { private get; set; }

        [Inject]
        public ILevelScrollEngine _levelScrollEngine { private get; set; }

        public void Execute()
        {
            float blockingY = _fireObjectiveModel.roomsQueue.Count > 0 ? _fireObjectiveModel.roomsQueue.Peek().delimiter.yPosition : float.MaxValue;
            _levelScrollEngine.SetScrollBlockingY(blockingY);
        }
    }
}
