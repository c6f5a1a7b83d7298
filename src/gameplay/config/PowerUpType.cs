/*
 * The four power-up kinds, numbered 0 for Bomb to 3 for FireBomb.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum PowerUpType
    {
        Bomb,
        Firecracker,
        JumpingBomb,
        FireBomb
    }
}
