/*
 * Tracking facade for events, rounds, boosts, currency, city transactions, performance, payments,
 * funnels, ads and social login. Most calls take string-keyed dictionaries. OnApplicationIsReady
 * receives an IParameterProvider whose AddParametersTo can supply shared parameters.
 * AddAllParametersToExternalTrackingCall adds parameters to a dictionary the caller owns. Rounds
 * are tracked by separate start and end calls keyed by tier path and level name. The end call adds
 * the score and a RoundTracker.RoundOutcome.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using Alsanor.Tracking.Parameters;

namespace alsanor.spiritbubbles.application
{
   public interface ITrackingService
   {
      void OnApplicationIsReady(IParameterProvider provider);
      
      void Reset();
      
      /// <summary>
      /// dict defaults to null, so an event can be tracked with its type alone.
      /// </summary>
      void TrackEvent(string eventType, Dictionary<string, object> dict = null);

      void TrackStartOfRound(TierPath tierPath, string levelName, Dictionary<string, object> data = null);

      void TrackEndOfRound(TierPath tierPath, string levelName, int score,
         Alsanor.Tracking.RoundTracker.RoundOutcome outcome, Dictionary<string, object> data = null);

      void TrackUseBoost(Dictionary<string, object> dict);
      
      void TrackHardCurrencySpent(HardCurrencyFlowTrackingData tracking);
      
      void TrackCityTransaction(Dictionary<string, object> data);

      void TrackPerformance(PerformanceTrackerResult result);

      /// <summary>
      /// The step here is a string, sent with a transaction ID, message and product ID. TrackFunnel
      /// instead takes a FunnelStep.
      /// </summary>
      void TrackPaymentFunnel(PaymentFlowTrackingData trackingData, string step, string transactionId, string message, string productId);
      
      void TrackHardCurrencyFunnel(Dictionary<string, object> data);

      void TrackFunnel(FunnelStep step);
      
      /// <summary>
      /// Each rating step carries both a name and a numeric index.
      /// </summary>
      void TrackRatingFunnel(string step, int stepIndex);
      
      void TrackDailyChallenge(Dictionary<string, object> data);

      void TrackShowMeButton(ShowMeButtonFlowTrackingData data);
      
      void AddAllParametersToExternalTrackingCall(Dictionary<string, object> data);

      void TrackVideoAd(Dictionary<string, object> data);
      
      void TrackFacebook(Dictionary<string, object> data);
   }
}
