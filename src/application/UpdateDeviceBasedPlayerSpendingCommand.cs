using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Derives the player's spending segment from the dollars spent on this device: a VIP has spent
    /// at least GeneralConfig.dollarAmountForVip.
    /// </summary>
    public class UpdateDeviceBasedPlayerSpendingCommand : BaseCommand
    {
        [Inject]
        public ConfigService _configService { private get; set; }

        [Inject]
        public ITrackingService _trackingService { private get; set; }

        public void Execute()
        {
            if (LocalHistory.Instance.amountOfDollarsSpent >= _configService.GetConfig<GeneralConfig>().dollarAmountForVip)
            {
                _trackingService.TrackEvent("device_vip");
            }
        }
    }
}
