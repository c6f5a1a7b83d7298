// Stands in for the MoPub plugin (MoPub, MoPubManager): interstitials load in the next frame, show, and close in the frame after.
using System;
using System.Collections.Generic;
using Alsanor.ThreadSafe;
using UnityEngine;

public static class MoPub
{
    private static readonly HashSet<string> _loadedAdUnits = new HashSet<string>();

    public static void requestInterstitialAd(string adUnitId, string keywords)
    {
        Debug.Log("MoPub: interstitial requested for " + adUnitId + " (" + keywords + ")");
        // Every request loads in the next frame without any network, so the clicked and expired
        // events never fire.
        MainThread.Post(() =>
        {
            _loadedAdUnits.Add(adUnitId);
            MoPubManager.RaiseInterstitialLoaded();
        });
    }

    public static void showInterstitialAd(string adUnitId)
    {
        // A unit that has not loaded raises the failed event, and each load serves only one show.
        if (!_loadedAdUnits.Remove(adUnitId))
        {
            MoPubManager.RaiseInterstitialFailed();
            return;
        }
        Debug.Log("MoPub: interstitial shown for " + adUnitId);
        MoPubManager.RaiseInterstitialShown();
        MainThread.Post(() =>
        {
            Debug.Log("MoPub: interstitial closed for " + adUnitId);
            MoPubManager.RaiseInterstitialDismissed();
        });
    }
}

public static class MoPubManager
{
    public static event Action onInterstitialLoadedEvent;
    public static event Action onInterstitialFailedEvent;
    public static event Action onInterstitialShownEvent;
    public static event Action onInterstitialClickedEvent;
    public static event Action onInterstitialDismissedEvent;
    public static event Action onInterstitialExpiredEvent;

    internal static void RaiseInterstitialLoaded()
    {
        onInterstitialLoadedEvent?.Invoke();
    }

    internal static void RaiseInterstitialFailed()
    {
        onInterstitialFailedEvent?.Invoke();
    }

    internal static void RaiseInterstitialShown()
    {
        onInterstitialShownEvent?.Invoke();
    }

    internal static void RaiseInterstitialDismissed()
    {
        onInterstitialDismissedEvent?.Invoke();
    }
}
