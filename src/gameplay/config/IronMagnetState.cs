/*
 * Magnet states; Active, value 0, is the default of a new config field.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum IronMagnetState
    {
        Active,
        Inactive
    }
}
