/*
 * Runs rewarded video ads through an ad SDK and reports progress as a State dispatched on
 * VideoAdsStatusUpdatedSignal. Init starts the SDK for the current user and Refresh requests a
 * rewarded video, which OnAdAvailable keeps. ShowAd plays that ad once and stores a one-shot
 * reward callback. OnAdFinished turns the result message into CompletedOffer, AbortedOffer or
 * Error, and the currency response then fires the callback. Init, Refresh and ShowAd return at
 * once while the videoAds feature flag is off, and SetState dispatches only on an actual change.
 */
using UnityEngine;
using System.Collections.Generic;
using Alsanor.Signals;
using static Alsanor.Services.SBS;
using alsanor.spiritbubbles;
using Alsanor.Unity;

namespace alsanor.spiritbubbles.application
{
public static class VideoAdsConstants
{
	public static readonly string CURRENCY_LIVES = "lives";
}

public class VideoAdsService : MonoBehaviour, IVideoAdsService
{
	/// <summary>
	/// Idle is 0, the default of _state, so the first SetState(State.Idle) in Init dispatches
	/// nothing.
	/// </summary>
	public enum State
	{
		Idle = 0,
		RefreshingOffers,
		OffersAvailable,
		OffersUnavailable,
		EngagingOffer,
		AbortedOffer,
		CompletedOffer,
		RequestingCurrency,
		AwardedCurrency,
		Error,
		DeviceBlacklisted
	}

	private const string APP_ID = "YOUR_FYBER_APP_ID";
	private const string SECURITY_TOKEN = "YOUR_FYBER_SECURITY_TOKEN";

	private const string RESULT_CLOSE_FINISHED = "CLOSE_FINISHED";
	private const string RESULT_CLOSE_ABORTED = "CLOSE_ABORTED";
	private const string RESULT_ERROR = "ERROR";
	/// <summary>
	/// Native errors are batched; a warning is written once the count exceeds this value.
	/// </summary>
	private const int FYBER_NATIVE_EXCEPTION_AMOUNT_FLUSH = 5;

	private FyberPlugin.Settings _settings;
	/// <summary>
	/// Holds at most one loaded rewarded video. ShowAd clears it after starting, so each ad plays
	/// once and a new Refresh is needed.
	/// </summary>
	private FyberPlugin.Ad _videoAd;

	private State _state;

	private List<string> _deviceBlacklist;

	/// <summary>
	/// One-shot reward callback, cleared after the first currency response.
	/// </summary>
	System.Action<string, int> _onReward;

	private Signal<State> _videoAdsStatusUpdatedSignal = new Signal<State>();
	public Signal<State> VideoAdsStatusUpdatedSignal
	{
		get { return _videoAdsStatusUpdatedSignal; }
	}

	private int _fyberNativeExceptionCounter = 0;

	private string _fyberNativeExceptionsMessages = string.Empty;

	private void OnEnable() {

		// The SDK callbacks are class-level events, so they are added on enable and removed on
		// disable to stop calls into a disabled component.
		FyberPlugin.FyberCallback.AdAvailable += OnAdAvailable;
		FyberPlugin.FyberCallback.AdNotAvailable += OnAdNotAvailable;
		FyberPlugin.FyberCallback.RequestFail += OnRequestFail;
		
		FyberPlugin.FyberCallback.AdStarted += OnAdStarted;
		FyberPlugin.FyberCallback.AdFinished += OnAdFinished;
		FyberPlugin.FyberCallback.NativeError += OnNativeError;

		FyberPlugin.FyberCallback.VirtualCurrencySuccess += OnCurrencyResponse;
		FyberPlugin.FyberCallback.VirtualCurrencyError += OnCurrencyErrorResponse;

	}

	private void OnDisable() {

		FyberPlugin.FyberCallback.AdAvailable -= OnAdAvailable;
		FyberPlugin.FyberCallback.AdNotAvailable -= OnAdNotAvailable;
		FyberPlugin.FyberCallback.RequestFail -= OnRequestFail;

		FyberPlugin.FyberCallback.AdStarted -= OnAdStarted;
		FyberPlugin.FyberCallback.AdFinished -= OnAdFinished;
		FyberPlugin.FyberCallback.NativeError -= OnNativeError;

		FyberPlugin.FyberCallback.VirtualCurrencySuccess -= OnCurrencyResponse;
		FyberPlugin.FyberCallback.VirtualCurrencyError -= OnCurrencyErrorResponse;

	}
	
	public void Init(List<string> deviceBlacklist)
	{
		if(!FeatureFlagsContainer.Instance.videoAds)
		{
			return;
		}
		SBDebug.AddBreadcrumb("VIDEO ADS : INIT");

		//Set intial status.
		SetState(State.Idle);

		//setup deviceBlacklist
		_deviceBlacklist = deviceBlacklist;

		//Configure Fyber SDK!
		_settings = FyberPlugin.Fyber.With(APP_ID)
			.WithUserId(Authentication.GetUserContext().user_id)
			.WithSecurityToken(SECURITY_TOKEN)
			.Start();

		// A null result from Start is only logged; Refresh and ShowAd still run afterwards.
		if(_settings!=null)
		{
			_settings.NotifyUserOnReward(false);
			_settings.NotifyUserOnCompletion(false);
		}
		else
		{
			SBDebug.LogError("VIDEO ADS : INITIALISATION FAILED");
		}
	}

	public void Refresh(bool shouldNotifyUserOnReward = false)
	{
		if(!FeatureFlagsContainer.Instance.videoAds)
		{
			return;
		}
		// The blacklist is matched against the exact device model string. A null list, as before
		// Init runs, blocks no device.
		if(_deviceBlacklist != null && _deviceBlacklist.Contains(SystemInfo.deviceModel))
		{
			SBDebug.AddBreadcrumb("VIDEO ADS : DON'T SHOW VIDEO ADS BECAUSE " + SystemInfo.deviceModel + " IS BLACKLISTED");
			SetState(State.DeviceBlacklisted);
		}
		else if(_state != State.RefreshingOffers)
		{
			SBDebug.AddBreadcrumb("VIDEO ADS : REFRESH USING DEVICE " + SystemInfo.deviceModel);
			// While RefreshingOffers, further calls do nothing until an availability, failure or
			// error callback moves the state on.
			SetState(State.RefreshingOffers);

			// The same flag controls both the reward notice and the completion notice, and the
			// currency requester is attached to the video request.
			var vcr = FyberPlugin.VirtualCurrencyRequester.Create().NotifyUserOnReward(shouldNotifyUserOnReward);
			FyberPlugin.RewardedVideoRequester.Create().NotifyUserOnCompletion(shouldNotifyUserOnReward).WithVirtualCurrencyRequester (vcr).Request ();
		}
	}

	public void ShowAd(System.Action<string, int> onReward = null)
	{
		if(!FeatureFlagsContainer.Instance.videoAds)
		{
			return;
		}
		// Without a loaded ad the call does nothing and the callback is not stored.
		if(_videoAd != null)
		{
			_onReward = onReward;
			_videoAd.Start();
			_videoAd = null;
		}
	}

	public State GetState()
	{
		return _state;
	}

	#region FyberCallbacks

	private void OnAdAvailable(FyberPlugin.Ad ad) {
		
		// Ads of any other format are ignored.
		if(ad.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
		{
			_videoAd = ad;
			SetState(State.OffersAvailable);
		}
	}
	
	private void OnAdNotAvailable(FyberPlugin.AdFormat adFormat) {


		if(adFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
		{
			SetState(State.OffersUnavailable);
		}
	}

	private void OnRequestFail(FyberPlugin.RequestError error) {

		SBDebug.AddBreadcrumb("VIDEO ADS : REQUEST FAILED : " + error.Description);
		SetState(State.Error);
	}
	
	private void OnAdStarted(FyberPlugin.Ad ad) {
		
		if(ad.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
		{
			SBDebug.AddBreadcrumb("VIDEO ADS : VIDEO AD STARTED");
		}
	}

	private void OnAdFinished(FyberPlugin.AdResult result) {
		
		if(result.AdFormat == FyberPlugin.AdFormat.REWARDED_VIDEO)
		{
			SBDebug.AddBreadcrumb("VIDEO ADS : AD FINISHED WITH RESULT : " + result.Message);
			// An OK status with any message other than the two close results is still treated as
			// an error.
			if (result.Status == FyberPlugin.AdStatus.OK)
			{
				switch (result.Message)
				{
				case RESULT_CLOSE_FINISHED: 
					SetState(State.CompletedOffer);
					break;
				case RESULT_CLOSE_ABORTED:
					SetState(State.AbortedOffer);
					break;
				default:
					SBDebug.AddBreadcrumb("VIDEO ADS : ERROR PLAYING VIDEO : " + result.Message);
					SetState(State.Error);
					break;
				}
			}
			else
			{
				SBDebug.LogError("VIDEO ADS : ERROR PLAYING VIDEO - {0}", result.Message);
				SetState(State.Error);
			}
		}
	}

	private void OnCurrencyResponse(FyberPlugin.VirtualCurrencyResponse response) {

		var message = string.Format("VIDEO ADS : VIRTUAL CURRENCY RESPONSE RECEIVED, AMOUNT CURRENCY = {0}:{1}:{2}", response.CurrencyId, response.CurrencyName, response.DeltaOfCoins);
		SBDebug.AddBreadcrumb(message);

		// The conversion runs before the state change, so if Convert.ToInt32 throws, neither
		// AwardedCurrency is set nor the callback fired.
		var coinsDelta = System.Convert.ToInt32(response.DeltaOfCoins);

		SetState(State.AwardedCurrency);

		if(_onReward != null)
		{
			_onReward(response.CurrencyId, coinsDelta);
			// Clearing after one call means a later currency response without a new ShowAd reaches
			// no callback.
			_onReward = null;
		}
	}

	private void OnCurrencyErrorResponse(FyberPlugin.VirtualCurrencyErrorResponse vcsError) {

		var message = string.Format("VIDEO ADS : UNABLE TO AWARD CURRENCY - {0} / {1} / {2}", vcsError.Type, vcsError.Code, vcsError.Message);
		SBDebug.LogError(message);

		// Setting Error first means the RefreshingOffers guard in Refresh cannot block this retry;
		// only the flag or the blacklist can stop it. The retry runs without reward notices.
		SetState(State.Error);
		Refresh();
	}

	#endregion

	#region Private Methods
	private void SetState(State newState)
	{
		// Repeated identical states are not dispatched, so listeners see only transitions.
		if(newState != _state)
		{
			_state = newState;
			BroadcastState();
		}
	}

	private void BroadcastState()
	{
		_videoAdsStatusUpdatedSignal.Dispatch(_state);
	}

	private void OnNativeError(string message)
	{
		// Example: the first five errors only accumulate. The sixth makes the count 6, which is
		// greater than 5, so all six messages go out in one warning and the counter and text
		// reset.
		_fyberNativeExceptionCounter++;
        _fyberNativeExceptionsMessages += string.Format("{0} ", message);

        if(_fyberNativeExceptionCounter > FYBER_NATIVE_EXCEPTION_AMOUNT_FLUSH)
        {
            var exceptionMessage = string.Format("VIDEO ADS : {0} NATIVE EXCEPTIONS OCCURED : {1}", _fyberNativeExceptionCounter.ToString(), _fyberNativeExceptionsMessages);
           	SBDebug.LogWarning(exceptionMessage);
            _fyberNativeExceptionsMessages = string.Empty;
            _fyberNativeExceptionCounter = 0;
        }

		// Every native error moves the state to Error, whether or not the batch was logged.
		SetState(State.Error);
	}
	#endregion
}
}
