/*
 * The command's Execute only forwards a refresh request to the injected video ads service.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class RefreshVideoAdsCommand : BaseCommand
    {
        [Inject]
        public IVideoAdsService _videoAdsService { private get; set; }

        public void Execute()
        {
            _videoAdsService.Refresh();
        }
    }
}
