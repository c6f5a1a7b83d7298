/*
 * Holds only the enum that tells music from sound effects.
 */
namespace alsanor.spiritbubbles.gameplay
{
    public static class SoundController
    {
        public enum SoundGroup
        {
            Music,
            SFX
        }
    }
}
