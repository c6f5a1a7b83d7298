/*
 * Interstitial flow in two steps, request and then show. interstitialState and
 * IsXLinkInterstitialReady let callers check in between. The state type is nested in
 * AlsanorNetworkXLinkService.
 */
namespace alsanor.spiritbubbles.application
{
    public interface IAlsanorNetworkXLinkService
    {
        void RequestXLinkInterstitial();
        void ShowXLinkInterstitial();

        AlsanorNetworkXLinkService.State interstitialState { get; }

        bool IsXLinkInterstitialReady();
    }
}
