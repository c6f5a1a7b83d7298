/*
 * Base for the cross-linking commands. It holds the injected interstitial service, feature flags
 * and config, and decides whether the cross-link interstitial may be used on this device.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
	public class AlsanorNetworkBaseCommand : BaseCommand
	{
		public AlsanorNetworkBaseCommand()
		{
		}

		[Inject]
		public IAlsanorNetworkXLinkService _AlsanorNetworkXLinkService
		{
			protected get;
			set;
		}

		[Inject]
		public FeatureFlags _featureFlags
		{
			private get;
			set;
		}

		[Inject]
		public ConfigService _configService
		{
			private get;
			set;
		}

		protected bool IsAlsanorNetCrossLinkingAllowed()
		{
			// The && short-circuits, so the device-id check and its config lookup run only when
			// the feature flag is on.
			return _featureFlags.alsanorNetworkCrossLinking && !IsDeviceIdExcludedInABTest();
		}

		protected bool IsDeviceIdExcludedInABTest()
		{
			long deviceId;
			bool deviceIdExcluded = false;
			if (long.TryParse(Alsanor.DeviceInfo.DeviceId.uniqueIdentifier, out deviceId))
			{
				var divider = _configService.GetConfig<GeneralConfig>().alsanorNetworkXLinkABTestDivider;
				// Example: id 1003 with divider 10 leaves remainder 3, so the device is excluded.
				// A negative id never yields 3, and a divider of 0 makes the modulo throw.
				deviceIdExcluded = deviceId % divider == 3;
			}
			else
			{
				// A non-numeric device id is logged and treated as not excluded.
				SBDebug.LogWarning("CROSSLINKING: Couldn't parse device id");
			}
			return deviceIdExcluded;
		}
	}
}
