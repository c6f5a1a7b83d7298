/*
 * Shows the loaded cross-link interstitial only when cross-linking is allowed and the service
 * reports an interstitial is ready.
 */
namespace alsanor.spiritbubbles.application
{
	public class ShowAlsanorNetInterstitialCommand : AlsanorNetworkBaseCommand
	{
		public ShowAlsanorNetInterstitialCommand()
		{
		}

		public void Execute()
		{
			if (IsAlsanorNetCrossLinkingAllowed() && _AlsanorNetworkXLinkService.IsXLinkInterstitialReady())
			{
				_AlsanorNetworkXLinkService.ShowXLinkInterstitial();
			}
		}
	}
}
