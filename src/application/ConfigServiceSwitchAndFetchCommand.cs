using System.Collections;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Points the config service at the current environment and fetches the remote config.
    /// </summary>
    public class ConfigServiceSwitchAndFetchCommand : AsyncCommand
    {
        [Inject]
        public ConfigService _configService { private get; set; }

        protected override IEnumerator Run()
        {
            _configService.SwitchEnvironment(SbsEnvironment.CurrentId);
            yield return _configService.Fetch();
        }
    }
}
