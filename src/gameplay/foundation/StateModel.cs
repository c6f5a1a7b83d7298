namespace alsanor.spiritbubbles.gameplay.foundation
{
    /// <summary>
    /// Holds the root of the running gameplay state machine.
    /// </summary>
    public class StateModel
    {
        public State rootState;
    }
}
