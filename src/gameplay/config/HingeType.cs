/*
 * Hinge kinds; HingeTypeHelper counts GoldenHelicopter as both golden and helicopter.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum HingeType
    {
        None,
        Normal,
        Golden,
        Helicopter,
        GoldenHelicopter
    }
}
