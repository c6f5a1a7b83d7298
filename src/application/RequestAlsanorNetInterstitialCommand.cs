/*
 * Asks the cross-link service to load an interstitial, but only when cross-linking is allowed for
 * this device.
 */
namespace alsanor.spiritbubbles.application
{
	public class RequestAlsanorNetInterstitialCommand : AlsanorNetworkBaseCommand
	{
		public RequestAlsanorNetInterstitialCommand()
		{
		}

		public void Execute()
		{
			if (IsAlsanorNetCrossLinkingAllowed())
			{
				_AlsanorNetworkXLinkService.RequestXLinkInterstitial();
			}
		}
	}
}
