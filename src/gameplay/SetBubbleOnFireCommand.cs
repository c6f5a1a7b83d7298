namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Sets the shot bubble on fire, so it lights the unlit torches it touches.
    /// </summary>
    public class SetBubbleOnFireCommand : BaseNoAllocCommand
    {
        [Inject]
        public FireObjectiveModel _fireObjectiveModel { private get; set; }

        [Inject]
        public IBubblesEngine _bubblesEngine { private get; set; }

        public void Execute(BubbleData bubble)
        {
            _fireObjectiveModel.bubbleOnFire = bubble;
            _bubblesEngine.AttachFireToBubble(bubble);
        }
    }
}
