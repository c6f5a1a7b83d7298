namespace alsanor.spiritbubbles.gameplay
{
    /// <summary>
    /// View of a fire objective room delimiter, paired with its FireObjectiveDelimiterData by the engine that creates it.
    /// </summary>
    public class FireObjectiveDelimiterBehaviour : DataBehaviour<FireObjectiveDelimiterData>
    {
    }
}
