/*
 * Drives one cross-link interstitial through an ad plugin as a small state machine. OnEnable
 * subscribes to the plugin's static interstitial events and resets the state to Idle.
 * RequestXLinkInterstitial starts loading, the loaded event moves to HaveInterstitial, and
 * ShowXLinkInterstitial shows the ad only in that state. The failed, shown, clicked, dismissed and
 * expired events then move the state on, and shown, clicked and dismissed are also tracked.
 */
using Alsanor.Unity;

namespace alsanor.spiritbubbles.application
{
	using UnityEngine;

	public class AlsanorNetworkXLinkService : MonoBehaviour, IAlsanorNetworkXLinkService
	{
		/// <summary>
		/// Only RequestingInterstitial and HaveInterstitial block a new request; InterstitialFailed
		/// and ShowingInterstitial allow one.
		/// </summary>
		public enum State
		{
			Idle,
			RequestingInterstitial,
			HaveInterstitial,
			InterstitialFailed,
			ShowingInterstitial,
		}

		public TrackingService trackingService;

		private State _state;

		public State interstitialState
		{
			get { return _state; }
			private set
			{
				if (value != _state)
				{
					_state = value;
				}
			}
		}

		private string _interstitialAdUnit
		{
			get
			{
				// These literals equal SbsEnvironment's tablet and phone ad unit constants but are
				// not read from them, so both places must change together.
				if (DeviceInfo.type == DeviceInfo.DeviceType.Tablet)
				{
					return "YOUR_MOPUB_TABLET_AD_UNIT_ID";
				}
				else
				{ return "YOUR_MOPUB_PHONE_AD_UNIT_ID"; }
			}
		}

		void OnEnable()
		{
			MoPubManager.onInterstitialLoadedEvent += onInterstitialLoadedEvent;
			MoPubManager.onInterstitialFailedEvent += onInterstitialFailedEvent;
			MoPubManager.onInterstitialShownEvent += onInterstitialShownEvent;
			MoPubManager.onInterstitialClickedEvent += onInterstitialClickedEvent;
			MoPubManager.onInterstitialDismissedEvent += onInterstitialDismissedEvent;
			MoPubManager.onInterstitialExpiredEvent += onInterstitialExpiredEvent;

			// The state is reset on every enable, so a request still pending before a disable is
			// forgotten.
			interstitialState = State.Idle;
		}

		void OnDisable()
		{
			// The events are static, so without unsubscribing they would keep calling into this
			// component after it is disabled or destroyed.
			MoPubManager.onInterstitialLoadedEvent -= onInterstitialLoadedEvent;
			MoPubManager.onInterstitialFailedEvent -= onInterstitialFailedEvent;
			MoPubManager.onInterstitialShownEvent -= onInterstitialShownEvent;
			MoPubManager.onInterstitialClickedEvent -= onInterstitialClickedEvent;
			MoPubManager.onInterstitialDismissedEvent -= onInterstitialDismissedEvent;
			MoPubManager.onInterstitialExpiredEvent -= onInterstitialExpiredEvent;
		}

		public void RequestXLinkInterstitial()
		{
			// Prevents a second load while one is pending or already loaded.
			if (interstitialState == State.RequestingInterstitial || interstitialState == State.HaveInterstitial)
			{
				return;
			}
			string keywords = CreateKeywords();
			MoPub.requestInterstitialAd(_interstitialAdUnit, keywords);
			interstitialState = State.RequestingInterstitial;
		}

		private string CreateKeywords()
		{
			string keywords = string.Empty;
			// Only one keyword is built, so the result is just the language entry.
			keywords += CreateLanguageKeyword();
			return keywords;
		}

		private string CreateLanguageKeyword()
		{
			string key = "language:";
			// Falls back to the default language's code when the current language has no entry; if
			// that entry is missing too, the indexer throws KeyNotFoundException. The result is
			// "language:" followed by the mapped code.
			if (LocalizationConstants.crowdinCodeForLanguage
				.ContainsKey(LocalizationService.GetCurrentLanguage()))
			{ key += LocalizationConstants.crowdinCodeForLanguage[LocalizationService.GetCurrentLanguage()]; }
			else
			{ key += LocalizationConstants.crowdinCodeForLanguage[LocalizationConstants.DEFAULT_LANGUAGE]; }

			return key;
		}

		public void ShowXLinkInterstitial()
		{
			if (interstitialState == State.HaveInterstitial)
			{
				// The state stays HaveInterstitial until the plugin raises the shown event.
				MoPub.showInterstitialAd(_interstitialAdUnit);
			}
			else
			{
				SBDebug.LogWarning("Attempted to show Interstitial when none was loaded: " + interstitialState.ToString());
			}
		}

		public bool IsXLinkInterstitialReady()
		{
			return interstitialState == State.HaveInterstitial;
		}

		private void onInterstitialLoadedEvent()
		{
			interstitialState = State.HaveInterstitial;
		}

		private void onInterstitialFailedEvent()
		{
			// InterstitialFailed is still accepted by RequestXLinkInterstitial, so the next
			// request retries.
			interstitialState = State.InterstitialFailed;
		}

		private void onInterstitialShownEvent()
		{
			interstitialState = State.ShowingInterstitial;
			Track("GetMoreLives", "EventShowAlsanorNetwork");
		}

		private void onInterstitialClickedEvent()
		{
			// Clicked, dismissed and expired all return to Idle so that a new request is allowed.
			interstitialState = State.Idle;
			Track("AlsanorNetworkInterstitial", "EventApplicationClosed");
		}

		private void onInterstitialDismissedEvent()
		{
			interstitialState = State.Idle;
			Track("AlsanorNetworkInterstitial", "EventButtonBack");
		}

		private void onInterstitialExpiredEvent()
		{
			interstitialState = State.Idle;
		}

		/// <summary>
		/// Every event goes under Alsanor_network, with st1 and st2 as its subtypes.
		/// </summary>
		private void Track(string subType1, string subType2)
		{
			// trackingService is a public field assigned from outside; if it is unassigned, this
			// call throws NullReferenceException.
			trackingService.TrackEvent("Alsanor_network",
				new System.Collections.Generic.Dictionary<string, object>() {
							{ "st1", subType1 },
							{ "st2", subType2 }
			});
		}
	}
}
