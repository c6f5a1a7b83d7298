using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Blocks with the update prompt while the app version is below GeneralConfig.forceUpdateTo.
    /// </summary>
    public class CheckForForceUpdateCommand : AsyncCommand
    {
        [Inject]
        public ConfigService _configService { private get; set; }

        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        protected override IEnumerator Run()
        {
            var forceUpdateTo = Versioning.Version.GetVersionFromString(_configService.GetConfig<GeneralConfig>().forceUpdateTo);
            if (Versioning.Version.Load().IsLowerThan(forceUpdateTo))
            {
                SBDebug.AddBreadcrumb("Force update to " + forceUpdateTo);
                // The Application context has no dialog stack, so the prompt is loaded on its own. It
                // never closes, and the wait blocks the launch.
                var loadPrompt = _commandFactory.Get<LoadSceneAdditiveCommand<ForceUpdateRoot>>();
                yield return loadPrompt.ExecuteAsync();
                yield return loadPrompt.LoadedSceneRoot.Open();
                yield return loadPrompt.LoadedSceneRoot.WaitForInput();
            }
        }
    }
}
