/*
 * Whether a power-up is inactive or active.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public enum PowerUpState
    {
        Inactive,
        Active
    }
}
