/*
 * Trigger moments; LevelStart is value 0 and the default of new trigger configs.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum LogicTriggerType
    {
        LevelStart,
        LateLevelStart,
        ShotFinished
    }
}
