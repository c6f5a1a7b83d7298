/*
 * Video ad service. Init takes a device blacklist, Refresh updates availability, and ShowAd can
 * report a reward through a callback taking a string and an int. State is published on
 * VideoAdsStatusUpdatedSignal and can be polled with GetState.
 */
using System;
using System.Collections.Generic;
using Alsanor.Signals;

namespace alsanor.spiritbubbles.application
{
    public interface IVideoAdsService
    {
        void Init(List<string> deviceBlacklist);
        void Refresh(bool shouldNotifyUserOnReward = false);
        void ShowAd(Action<string, int> onReward = null);

        VideoAdsService.State GetState();
        Signal<VideoAdsService.State> VideoAdsStatusUpdatedSignal { get; }
    }
}
