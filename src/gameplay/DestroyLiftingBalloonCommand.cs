namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// Destroys one lifting balloon and unties it from its grid node.
    /// </summary>
    public class DestroyLiftingBalloonCommand : BaseNoAllocCommand
    {
        [Inject] public ILiftingBalloonEngine _liftingBalloonEngine { private get; set; }

        public void Execute(LiftingBalloonData liftingBalloon)
        {
            liftingBalloon.connectedGridNode.attachedBalloons.Remove(liftingBalloon);
            _liftingBalloonEngine.DestroyBalloon(liftingBalloon);
        }
    }
}
