/*
 * Obstacle kinds reported to ShotBubbleController. With no explicit values, Spikes is 0 and
 * Bouncer is 1.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum ShotBubbleObstacleType
    {
        Spikes,
        Bouncer
    }
}
