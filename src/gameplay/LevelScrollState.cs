/*
 * States of level scrolling; the scroll engine scrolls only in Idle.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum LevelScrollState
    {
        Idle,
        WaitingForOverviewToFinish
    }
}
