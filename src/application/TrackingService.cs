/*
 * Init wires the session callbacks, picks the environment, starts the tracking library and the
 * round lifecycle, then restores funnel progress and records the first step. Most Track methods
 * then hand a dictionary to Tracking.Track under a fixed event name. Until OnApplicationIsReady
 * runs, session starts go to a handler that returns false. After that, an application parameter
 * provider is attached and OnSessionStart takes over. Each session end reports its duration, and
 * each session start moves the round start past the pause.
 */
using System.Collections.Generic;
using Alsanor.Tracking;
using Alsanor.Tracking.Parameters;
using UnityEngine;
using System;
using Alsanor.LitJSON;
using Alsanor.ThreadSafe;
using Alsanor.Tracking.Calls;

namespace alsanor.spiritbubbles.application
{
	/// <summary>
	/// Sends game analytics through Alsanor.Tracking. It keeps session and round timing and a
	/// persisted list of funnel steps already sent.
	/// </summary>
	public class TrackingService : MonoBehaviour, ITrackingService
	{
		/// <summary>
		/// Renaming this key would make every existing install resend all of its funnel steps.
		/// </summary>
		private const string FUNNEL_STEPS_PERSISTENCE_KEY ="FUNNEL_STEPS_PERSISTENCE_KEY";

		private DateTime _sessionStart;
		private DateTime _sessionEnd;
		private DateTime _roundStart;
		private IParameterProvider _applicationParameterProvider;

		/// <summary>
		/// Replaced by the persisted list in Init; TrackFunnel adds to it and saves it.
		/// </summary>
		private List<FunnelStep> _sentFunnelSteps = new List<FunnelStep>();

		public void Init()
		{
			Alsanor.ThreadSafe.Unity3D.Init();

			Alsanor.Tracking.Parameters.Environment env = Alsanor.Tracking.Parameters.Environment.NotSet;
			// All three times start at now, so a session end before any real session start still
			// gives a small non-negative duration.
			_sessionStart = DateTime.UtcNow;
			_sessionEnd = DateTime.UtcNow;
			_roundStart = DateTime.UtcNow;
			Tracking.onSessionEnd = OnSessionEnd;
			// Swapped for OnSessionStart by OnApplicationIsReady.
			Tracking.onSessionStart = OnSessionStartDelayUntilAppIsReady;
			env = GetTrackingEnvironment();
			
			Tracking.Environment = env;
			Tracking.Init("bi2a.t.tracking.example/w");
			DeviceInformation.Track();
			Tracking.roundTracker.StartLifecycle(Tracking.persistentDataPath);
			// Must come before TrackFirstFunnelStep. Otherwise loading_0 would be resent on each
			// launch, and saving would overwrite the stored list with that one step.
			InitSentFunnelSteps();
			TrackFirstFunnelStep();
		}

		private Alsanor.Tracking.Parameters.Environment GetTrackingEnvironment()
		{
			// PRODUCTION maps to Release. Any other value logs an error and leaves tracking at
			// NotSet.
			switch (SbsEnvironment.CurrentEnvironment)
			{
				case SbsEnvironment.Environment.CI:
					return Alsanor.Tracking.Parameters.Environment.CI;
				case SbsEnvironment.Environment.STAGING:
					return Alsanor.Tracking.Parameters.Environment.Staging;
				case SbsEnvironment.Environment.PRODUCTION:
					return Alsanor.Tracking.Parameters.Environment.Release;
				default:
					SBDebug.LogError("Unsupported environment: "+ SbsEnvironment.CurrentEnvironment);
					return Alsanor.Tracking.Parameters.Environment.NotSet;
			}
		}

		public void OnApplicationIsReady(IParameterProvider provider)
		{
			// Kept so that Reset can remove it and AddAllParametersToExternalTrackingCall can use
			// it.
			_applicationParameterProvider = provider;
			Tracking.AddParameterProvider(_applicationParameterProvider);
			Tracking.onSessionStart = OnSessionStart;
		}

		public void Reset()
		{
			// Only the provider is undone; OnSessionStart stays installed, so session starts are
			// still tracked after a Reset.
			if(_applicationParameterProvider != null)
			{
				Tracking.RemoveParameterProvider(_applicationParameterProvider);
			}
			_applicationParameterProvider = null;
		}

		public void TrackEvent(string eventType, Dictionary<string, object> dict = null)
		{
			if (dict == null)
			{
				dict = new Dictionary<string, object>();
			}
			// Overwrites any "type" entry already present, and modifies the caller's own
			// dictionary.
			dict["type"] = eventType;
			Tracking.Track("event", dict);
		}

		public void TrackStartOfRound(city.TierPath tierPath, string levelName, Dictionary<string, object> data = null)
		{
			if (data == null)
			{
				data = new Dictionary<string, object>();
			}
			// The tier path parameters are added into the caller's dictionary. The formatted tier
			// id, not levelName, is passed as the first argument.
			tierPath.AddParametersToTrackingCall(data);
			var realId = tierPath.ToFormattedId();
            Tracking.roundTracker.TrackStartOfRound (realId, levelName, data);
		}

		public void TrackEndOfRound(city.TierPath tierPath, string levelName, int score, RoundTracker.RoundOutcome outcome, Dictionary<string, object> data = null)
		{
			if (data == null)
			{
				data = new Dictionary<string, object>();
			}
			tierPath.AddParametersToTrackingCall(data);
			var realId = tierPath.ToFormattedId();

			Tracking.roundTracker.TrackEndOfRound (realId, levelName, score, outcome, data);
		}

		public void TrackUseBoost(Dictionary<string, object> dict)
		{
			Tracking.Track("use_boost", dict);
		}

		public void TrackHardCurrencySpent(HardCurrencyFlowTrackingData data)
		{
			Dictionary<string, object> parameters = new Dictionary<string, object>();
			data.AddParametersToTrackingCall(parameters);
			Tracking.Track("hact", parameters);
		}

		public void TrackPerformance(PerformanceTrackerResult result)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			dict[TrackingConstants.Performance.OPERATION] = result.operation;
			dict[TrackingConstants.Performance.PARAMETER] = result.parameter;
			// Durations are multiplied by 1000 and rounded, so 0.0167 becomes 17; the ratio is
			// multiplied by 100, so 0.256 becomes 26.
			dict[TrackingConstants.Performance.DURATION] = Mathf.RoundToInt(result.duration * 1000);
			dict[TrackingConstants.Performance.HIGHEST_FRAMETIME] = Mathf.RoundToInt(result.highestFrameTime * 1000);
			dict[TrackingConstants.Performance.ABOVE_THRESHOLD] = Mathf.RoundToInt(result.aboveThresholdRatio * 100);

			Tracking.Track("perf", dict);
		}

		public void TrackCityTransaction(Dictionary<string, object> dict)
		{
			Tracking.Track("city_ta", dict);
		}

		public static void AddNetResourcesToParameters(ResourceCollection netResources, Dictionary<string, object> dict)
		{
			// Common, Rare and Epic fill slots 1, 2 and 3. A zero amount is still written, so all
			// three keys are always present.
			int resource1 = netResources.GetAmountOfType(Resource.Type.Common);
			int resource2 = netResources.GetAmountOfType(Resource.Type.Rare);
			int resource3 = netResources.GetAmountOfType(Resource.Type.Epic);
			dict[TrackingConstants.CityTransactions.NET_RESOURCE1] = resource1;
			dict[TrackingConstants.CityTransactions.NET_RESOURCE2] = resource2;
			dict[TrackingConstants.CityTransactions.NET_RESOURCE3] = resource3;
		}

		public static void AddNetBoostsToParameters(List<Boost> netBoosts, Dictionary<string, object> dict)
		{

			// Each slot gets the count of one boost type in the list, in the order RemoveHinge,
			// Fireball, BombRush.
			dict[TrackingConstants.CityTransactions.NET_BOOST1] = Boost.GetNumberOfBoostInAList(netBoosts, gameplay.BoostType.RemoveHinge);
			dict[TrackingConstants.CityTransactions.NET_BOOST2] = Boost.GetNumberOfBoostInAList(netBoosts, gameplay.BoostType.Fireball);
			dict[TrackingConstants.CityTransactions.NET_BOOST3] = Boost.GetNumberOfBoostInAList(netBoosts, gameplay.BoostType.BombRush);
		}

		public static void AddNetCoinsToParameters(int coins, Dictionary<string, object> dict)
		{
			dict[TrackingConstants.CityTransactions.NET_COINS] = coins;
		}

		public void TrackPaymentFunnel(PaymentFlowTrackingData trackingData, string step, string transactionId, string message, string productId)
		{
			Dictionary<string, object> dict = new Dictionary<string, object>();
			// With null tracking data, only the four keys below are sent. Otherwise the step index
			// is bumped first, so each call carries an index one above the previous call on the
			// same data.
			if (trackingData != null)
			{
				trackingData.IncrementStepIndex();
				trackingData.AddParametersToTrackingCall(dict);
			}
			// Written after the tracking data's parameters, so these four override any entry it
			// put under the same keys.
			dict[TrackingConstants.PaymentFunnel.PAYMENT_FUNNEL_STEP] = step;
			dict[TrackingConstants.PaymentFunnel.PAYMENT_FUNNEL_MESSAGE] = message;
			dict[TrackingConstants.PaymentFunnel.PAYMENT_FUNNEL_PRODUCT_ID] = productId;
			dict[TrackingConstants.PaymentFunnel.PAYMENT_FUNNEL_ORDER_ID] = transactionId;
			Tracking.Track("payment_details", dict);
		}



		public void TrackHardCurrencyFunnel(Dictionary<string, object> data)
		{
			Tracking.Track("hc_funnel", data);
		}

		public void TrackFunnel(FunnelStep step)
		{
			// Contains compares enum values, so each step is sent at most once for as long as it
			// stays in the persisted list.
			if (_sentFunnelSteps.Contains(step)) {
				return;
			}

			Dictionary<string, object> dict = new Dictionary<string, object>();
			// Sends both the numeric enum value and its name; loading_0, for example, sends its
			// number and "loading_0".
			dict[TrackingConstants.Funnel.STEP_NUMBER] = (int)step;
			dict[TrackingConstants.Funnel.STEP_DESCRIPTION] = step.ToString();
			Tracking.Track("funnel", dict);

			_sentFunnelSteps.Add(step);
			// The whole list is serialized and saved on every new step, so the stored copy matches
			// the in-memory list after each send.
			string jsonSentFuels = JsonMapper.ToJson(_sentFunnelSteps);
			PlayerPrefs.SetString(FUNNEL_STEPS_PERSISTENCE_KEY, jsonSentFuels);
			PlayerPrefs.Save();
		}

		private void TrackFirstFunnelStep()
		{
			FunnelStep loadingFirstStep = FunnelStep.loading_0;
			TrackFunnel(loadingFirstStep);
		}

		private void InitSentFunnelSteps()
		{
			// When nothing is stored, the empty list from the field initializer is kept, so every
			// step can still be sent.
			string persistedSteps = PlayerPrefs.GetString(FUNNEL_STEPS_PERSISTENCE_KEY);
			if (!string.IsNullOrEmpty(persistedSteps))
			{
				_sentFunnelSteps = JsonMapper.ToObject<List<FunnelStep>>(persistedSteps);
			}
		}

		public void TrackRatingFunnel(string step, int stepIndex)
		{
			var dict = new Dictionary<string, object>();
			// Reuses the payment funnel's "step" and "step_index" keys for the "rating_filter"
			// event.
			dict [TrackingConstants.PaymentFunnel.PAYMENT_FUNNEL_STEP] = step;
			dict [TrackingConstants.PaymentFunnel.PAYMENT_FUNNEL_STEP_INDEX] = stepIndex;
			Tracking.Track("rating_filter", dict);
		}

		public void TrackDailyChallenge(Dictionary<string, object> dict)
		{
			Tracking.Track("daily_challenge", dict);
		}

		public void TrackShowMeButton(ShowMeButtonFlowTrackingData data)
		{
			var eventName = "show_me";

			// This initializer throws on a duplicate key; the four keys used here are distinct.
			var parameters = new Dictionary<string, object>
			{
				{ TrackingConstants.ShowMeButton.SOURCE_TYPE, data.SourceType },
				{ TrackingConstants.ShowMeButton.SOURCE_NAME, data.SourceName },
				{ TrackingConstants.ShowMeButton.SUGGESTED_LEVEL, data.LevelName},
				{ TrackingConstants.ShowMeButton.SHOW_ME_ID, data.uuid }
			};

			Tracking.Track(eventName, parameters); 
		}

		public void TrackFacebook(Dictionary<string, object> dict)
		{
			Tracking.Track("facebook", dict);
		}

		private bool OnSessionStartDelayUntilAppIsReady(Dictionary<string, object> data)
		{
			//Prevent session_start from being tracked when app resumes after android gplay login 
			return false;
		}

		private bool OnSessionStart(Dictionary<string, object> data)
		{
			_sessionStart = Alsanor.ThreadSafe.Time.UtcNow();
			// When the last session ended after the round started, the pause is added to the round
			// start. For example, round start 10:00, session end 10:05 and resume 10:20 give a
			// round start of 10:15, so paused time is not counted in the round.
			if (DateTime.Compare(_sessionEnd, _roundStart) > 0)
			{
				_roundStart = _roundStart.Add(Alsanor.ThreadSafe.Time.UtcNow().Subtract(_sessionEnd));
			}
			// Returning true lets this session start through, unlike the delaying handler used
			// before the app is ready.
			return true;
		}

		private void OnSessionEnd(Dictionary<string, object> data)
		{
			// The int cast truncates, so 95.8 s becomes 95; the duration is added to the library's
			// session-end data.
			int sessionLengthInSeconds = (int)Alsanor.ThreadSafe.Time.UtcNow().Subtract(_sessionStart).TotalSeconds;
			data["duration"] = sessionLengthInSeconds;
			// Kept for OnSessionStart to measure the pause.
			_sessionEnd = Alsanor.ThreadSafe.Time.UtcNow();
		}

		/*
		 * This might seem odd at first sight because Tracking already takes care of adding the session parameters.
		 * However, some events are tracked from lambda services (which don't know about SessionTracker stuff) so
		 * we need to add the parameters here. 
		 */
		public void AddAllParametersToExternalTrackingCall(Dictionary<string, object> data)
		{
			BaseParameters baseProvider = Tracking.baseParameters;
			// Base parameters go in first and application parameters second. Each is skipped when
			// absent, for example before OnApplicationIsReady or after Reset.
			if(baseProvider != null){
				baseProvider.AddParametersTo(data);
			}
			if(_applicationParameterProvider != null){
				_applicationParameterProvider.AddParametersTo(data);
			}
		}

		public void TrackVideoAd(Dictionary<string, object> data)
		{
			Tracking.Track("video_ads", data);
		}
	}
}
