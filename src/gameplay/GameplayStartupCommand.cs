/*
 * Starts gameplay as one coroutine, awaiting each step before the next. It loads the level config,
 * applies the tier's resource reward override and sets the level up. Then it reports the Gameplay
 * context as loaded and starts the level. The load_level performance timer covers config loading
 * and setup only.
 */
using System.Collections;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public class GameplayStartupCommand : BaseAsyncCommand
    {
        [Inject]
        public ApplicationSignals _applicationSignals { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        public UnityEngine.Coroutine ExecuteAsync(GameplayStartParameters data)
        {
            return StartCoroutine(Run(data));
        }

        private IEnumerator Run(GameplayStartParameters data)
        {
            LevelTierOverrides overrides = data.overrides;

            var isTierPathValid = data.tierPath.IsValid();

            var trackPerformanceCommand = _commandFactory.Get<TrackPerformanceCommand>()
                .Start("load_level", data.tierPath.ToString(), skipTrack: !isTierPathValid);

            var loadConfigCommand = _commandFactory.Get<LoadLevelConfigCommand>();
            yield return loadConfigCommand.ExecuteAsync(data.levelName, overrides);

            var config = loadConfigCommand.result;

            // A null resourceRewards keeps the values already in data; otherwise they are replaced
            // before SetupLevelCommand reads them.
            if(overrides.resourceRewards != null)
            {
                data.resourceRewards = overrides.resourceRewards;
                SBDebug.AddBreadcrumb("Patching resource rewards.");
            }

            yield return _commandFactory.Get<SetupLevelCommand>().ExecuteAsync(data, config);

            trackPerformanceCommand.Stop();
            _applicationSignals.contextFinishedLoading.Dispatch("Gameplay");

            yield return _commandFactory.Get<StartLevelCommand>().ExecuteAsync(config);
        }
    }
}
