namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a fire objective torch, paired with its FireObjectiveFlammableData by the engine that creates it.
    /// </summary>
    public class FireObjectiveFlammableBehaviour : DataBehaviour<FireObjectiveFlammableData>
    {
    }
}
