/*
 * Distinguishes score earned from a Drop from score earned by an Explosion.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum ScoreEarningReason
    {
        Drop,
        Explosion
    }
}
