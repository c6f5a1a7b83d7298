/*
 * Compares the installed version with latestVersion from GeneralConfig. When the installed version
 * is lower, it logs a breadcrumb, tracks soft_update_after_error and waits for the SoftUpdateRoot
 * dialog to close.
 */
using System.Collections;
using System.Collections.Generic;
using alsanor.spiritbubbles.application;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public class CheckSoftUpdateCommand : AsyncCommand
    {
        [Inject]
        public CommandFactory _commandFactory { private get; set; }

        [Inject]
        public ConfigService _configService { private get; set; }

        [Inject]
        public ITrackingService _trackingService { private get; set; }

        protected override IEnumerator Run()
        {
            var generalConfig = _configService.GetConfig<GeneralConfig>();
            var latestVersion = Versioning.Version.GetVersionFromString(generalConfig.latestVersion);
            var ourVersion = Versioning.Version.Load();

            // Equal or higher installed versions skip the dialog and end the command at once.
            if (ourVersion.IsLowerThan(latestVersion))
            {
                SBDebug.AddBreadcrumb("Soft update");
                _trackingService.TrackEvent("soft_update_after_error");
                yield return _commandFactory.Get<ShowModalDialogCommand<SoftUpdateRoot>>().ExecuteAsync();
            }
        }
    }
}
