namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a lifting balloon, paired with its LiftingBalloonData by the engine that creates it.
    /// </summary>
    public class LiftingBalloonBehaviour : DataBehaviour<LiftingBalloonData>
    {
    }
}
