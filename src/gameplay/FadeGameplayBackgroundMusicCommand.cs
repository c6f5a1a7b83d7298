/*
 * Asks the audio engine to fade the gameplay background music toward the given end volume.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class FadeGameplayBackgroundMusicCommand : BaseNoAllocCommand
    {
        [Inject]
        public IAudioEngine _audioEngine { private get; set; }

        public void Execute(float endVolume)
        {
            _audioEngine.FadeMusic(Sounds.Music.GAMEPLAY_BACKGROUND_MUSIC, 0, endVolume);
        }
    }
}
