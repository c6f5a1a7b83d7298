/*
 * Three magnet strengths; Light is value 0 and so the field default.
 */
namespace alsanor.spiritbubbles.gameplay.config
{
    public enum IronMagnetStrength
    {
        Light,
        Medium,
        Heavy
    }
}
