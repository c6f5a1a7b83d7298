/*
 * Creates one spike set in the spikes engine for each spike definition in the level config, each
 * paired with a new SpikesData; an empty list creates nothing.
 */
using alsanor.spiritbubbles.foundation;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.gameplay.config;

namespace alsanor.spiritbubbles.gameplay
{
    public class BuildSpikesCommand : BaseCommand
    {
        [Inject]
        public ISpikesEngine _spikesEngine { private get; set; }

        public void Execute(LevelConfig levelConfig)
        {
            for (var i = 0; i < levelConfig.spikes.Count; i++)
            {
                var spikesDefinition = levelConfig.spikes[i];
                _spikesEngine.CreateSpikes(
                    new SpikesEngine.CreateSpikesVO(spikesDefinition, new SpikesData()));
            }
        }
    }
}
