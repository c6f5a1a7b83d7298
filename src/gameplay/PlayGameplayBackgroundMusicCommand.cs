/*
 * Builds music playback data for the gameplay background track at its configured volume and plays
 * it through the shared play-sound command.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class PlayGameplayBackgroundMusicCommand : BaseNoAllocCommand
    {
        [Inject]
        public GameplayNoAllocCommands _gameplayNoAllocCommands
        {
            private get;
            set;
        }

        public void Execute()
        {
            var data = new application.PlaySoundCommand.Data()
                .ConfigureAsMusic(Sounds.Music.GAMEPLAY_BACKGROUND_MUSIC,
                    Sounds.Music.GAMEPLAY_MUSIC_VOLUME, 1f);

            _gameplayNoAllocCommands.PlaySoundCommand.Execute(data);
        }
    }
}
