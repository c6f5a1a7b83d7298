// Stands in for the Fyber rewarded video plugin (FyberPlugin): videos are always available, play to the end and pay the reward from social.json.
using System;
using Alsanor.ThreadSafe;
using Facebook.Unity;
using UnityEngine;

namespace FyberPlugin
{
    public enum AdFormat
    {
        REWARDED_VIDEO
    }

    public enum AdStatus
    {
        OK,
        Error
    }

    public class Fyber
    {
        private readonly string _appId;
        private string _userId;
        private string _securityToken;

        private Fyber(string appId)
        {
            _appId = appId;
        }

        public static Fyber With(string appId)
        {
            return new Fyber(appId);
        }

        public Fyber WithUserId(string userId)
        {
            _userId = userId;
            return this;
        }

        public Fyber WithSecurityToken(string securityToken)
        {
            _securityToken = securityToken;
            return this;
        }

        public Settings Start()
        {
            Debug.Log("Fyber: started " + _appId + " for user " + _userId);
            return new Settings();
        }
    }

    public class Settings
    {
        public bool notifyUserOnReward { get; private set; }
        public bool notifyUserOnCompletion { get; private set; }

        public void NotifyUserOnReward(bool notify)
        {
            // This is only stored, whereas the SDK shows the player a toast.
            notifyUserOnReward = notify;
        }

        public void NotifyUserOnCompletion(bool notify)
        {
            notifyUserOnCompletion = notify;
        }
    }

    public class VirtualCurrencyRequester
    {
        public bool notifyUserOnReward { get; private set; }

        public static VirtualCurrencyRequester Create()
        {
            return new VirtualCurrencyRequester();
        }

        public VirtualCurrencyRequester NotifyUserOnReward(bool notify)
        {
            notifyUserOnReward = notify;
            return this;
        }

        internal void Request()
        {
            // Each video pays the fixed amount from social.json with no currency server, whereas
            // the SDK's DeltaOfCoins is what its server credited since the last request.
            LocalVideoReward reward = LocalSocialSettings.Load().videoReward;
            FyberCallback.RaiseVirtualCurrencySuccess(new VirtualCurrencyResponse
            {
                CurrencyId = reward.currencyId,
                CurrencyName = reward.currencyName,
                DeltaOfCoins = reward.amount
            });
        }
    }

    public class RewardedVideoRequester
    {
        private VirtualCurrencyRequester _virtualCurrencyRequester;

        public bool notifyUserOnCompletion { get; private set; }

        public static RewardedVideoRequester Create()
        {
            return new RewardedVideoRequester();
        }

        public RewardedVideoRequester NotifyUserOnCompletion(bool notify)
        {
            notifyUserOnCompletion = notify;
            return this;
        }

        public RewardedVideoRequester WithVirtualCurrencyRequester(VirtualCurrencyRequester requester)
        {
            _virtualCurrencyRequester = requester;
            return this;
        }

        /// <summary>
        /// A video is offered in the next frame.
        /// </summary>
        public void Request()
        {
            var ad = new Ad(AdFormat.REWARDED_VIDEO, _virtualCurrencyRequester);
            // A video is always available, so AdNotAvailable, RequestFail, NativeError and
            // VirtualCurrencyError are never raised here.
            MainThread.Post(() => FyberCallback.RaiseAdAvailable(ad));
        }
    }

    public class Ad
    {
        private readonly VirtualCurrencyRequester _virtualCurrencyRequester;

        internal Ad(AdFormat adFormat, VirtualCurrencyRequester virtualCurrencyRequester)
        {
            AdFormat = adFormat;
            _virtualCurrencyRequester = virtualCurrencyRequester;
        }

        public AdFormat AdFormat { get; private set; }

        /// <summary>
        /// The video starts now and finishes in the next frame, followed by its reward.
        /// </summary>
        public void Start()
        {
            Debug.Log("Fyber: video started");
            // AdStarted fires inside Start. In the next frame AdFinished reports CLOSE_FINISHED
            // and the reward follows in the same callback, so no video is ever skipped or fails.
            FyberCallback.RaiseAdStarted(this);
            MainThread.Post(() =>
            {
                Debug.Log("Fyber: video finished");
                FyberCallback.RaiseAdFinished(new AdResult { AdFormat = AdFormat, Status = AdStatus.OK, Message = "CLOSE_FINISHED" });
                if (_virtualCurrencyRequester != null)
                {
                    _virtualCurrencyRequester.Request();
                }
            });
        }
    }

    public class AdResult
    {
        public AdFormat AdFormat { get; internal set; }
        public AdStatus Status { get; internal set; }
        public string Message { get; internal set; }
    }

    public class RequestError
    {
        public string Description { get; internal set; }
    }

    public class VirtualCurrencyResponse
    {
        public string CurrencyId { get; internal set; }
        public string CurrencyName { get; internal set; }
        public double DeltaOfCoins { get; internal set; }
    }

    public class VirtualCurrencyErrorResponse
    {
        public string Type { get; internal set; }
        public string Code { get; internal set; }
        public string Message { get; internal set; }
    }

    public static class FyberCallback
    {
        public static event Action<Ad> AdAvailable;
        public static event Action<AdFormat> AdNotAvailable;
        public static event Action<RequestError> RequestFail;
        public static event Action<Ad> AdStarted;
        public static event Action<AdResult> AdFinished;
        public static event Action<string> NativeError;
        public static event Action<VirtualCurrencyResponse> VirtualCurrencySuccess;
        public static event Action<VirtualCurrencyErrorResponse> VirtualCurrencyError;

        internal static void RaiseAdAvailable(Ad ad)
        {
            AdAvailable?.Invoke(ad);
        }

        internal static void RaiseAdStarted(Ad ad)
        {
            AdStarted?.Invoke(ad);
        }

        internal static void RaiseAdFinished(AdResult result)
        {
            AdFinished?.Invoke(result);
        }

        internal static void RaiseVirtualCurrencySuccess(VirtualCurrencyResponse response)
        {
            VirtualCurrencySuccess?.Invoke(response);
        }
    }
}
