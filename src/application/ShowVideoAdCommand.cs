/*
 * Runs a rewarded ad as a coroutine. It checks that the service has offers, listens for status
 * updates, shows the ad with HandleReward as the callback, then polls each frame until one of the
 * two handlers sets _hasEnded. HandleReward grants lives through AddLiveCommand and marks success,
 * while HandleStateUpdated ends the wait on an abort or an error. After the wait it sends tracking
 * data with the elapsed seconds, the user action and the change in lives.
 */
using System.Collections;
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    /// <summary>
    /// Shows a rewarded video ad and grants its reward. Result is set when the coroutine ends.
    /// </summary>
    public class ShowVideoAdCommand : BaseAsyncCommand
    {
        public enum ShowResult
        {
            Success,
            Failure
        }

        private const string PROVIDER = "fyber";

        [Inject] public IVideoAdsService _videoAdsService { private get; set; }
        [Inject] public UserDataModel _userDataModel { private get; set; }
        [Inject] public CommandFactory _commandFactory { private get; set; }

        public ShowResult Result { get; private set; }

        private bool _hasEnded;
        private string _userAction;

        public Coroutine ExecuteAsync(string trigger, bool inGameplay)
        {
            return StartCoroutine(Run(trigger, inGameplay));
        }

        /// <summary>
        /// Only an ad on offer is shown. The command ends with the reward (a success), or when the
        /// ad is aborted or fails; each ad shown is tracked with the lives it gave.
        /// </summary>
        private IEnumerator Run(string trigger, bool inGameplay)
        {
            // Failure is the default and stays set on an early exit or an abort; only HandleReward
            // sets Success.
            Result = ShowResult.Failure;
            if (_videoAdsService.GetState() != VideoAdsService.State.OffersAvailable)
            {
                yield break;
            }

            // Lives are read before the ad so that netLives below is the difference in lives
            // across it.
            int livesBefore = _userDataModel.inventory.livesModel.lives;
            float startTime = Time.realtimeSinceStartup;
            _videoAdsService.VideoAdsStatusUpdatedSignal.AddListener(HandleStateUpdated);
            _videoAdsService.ShowAd(HandleReward);
            while (!_hasEnded)
            {
                yield return null;
            }
            _videoAdsService.VideoAdsStatusUpdatedSignal.RemoveListener(HandleStateUpdated);

            // adTime is rounded to whole seconds, so 29.6 s of ad is tracked as 30.
            _commandFactory.Get<TrackVideoAdCommand>().Execute(new VideoAdTrackingData
            {
                inGameplay = inGameplay,
                adTime = Mathf.RoundToInt(Time.realtimeSinceStartup - startTime),
                origin = trigger,
                provider = PROVIDER,
                userAction = _userAction,
                netLives = _userDataModel.inventory.livesModel.lives - livesBefore
            });
        }

        private void HandleStateUpdated(VideoAdsService.State state)
        {
            if (state == VideoAdsService.State.AbortedOffer || state == VideoAdsService.State.Error)
            {
                // Other states are ignored, so the wait goes on until an abort or an error
                // arrives.
                _userAction = state == VideoAdsService.State.AbortedOffer ? "aborted" : "error";
                _hasEnded = true;
            }
        }

        private void HandleReward(string currencyId, int amount)
        {
            if (currencyId == VideoAdsConstants.CURRENCY_LIVES)
            {
                // Runs one AddLiveCommand per rewarded life, each stamped with the current UTC
                // time.
                for (int i = 0; i < amount; i++)
                {
                    _commandFactory.Get<AddLiveCommand>().Execute(System.DateTime.UtcNow);
                }
            }
            Result = ShowResult.Success;
            _userAction = "completed";
            _hasEnded = true;
        }
    }
}
