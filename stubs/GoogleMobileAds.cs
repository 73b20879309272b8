// Stand-in for the GoogleMobileAds plug-in: no ad network. A requested ad loads at once as a test
// ad; Show records it and the ad closes on the next frame. A load fails only when a test asks.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static string appId { get; private set; }
        public static void Initialize(string appId) => MobileAds.appId = appId;
    }

    public class AdRequest
    {
        public readonly List<string> testDevices = new List<string>();

        public class Builder
        {
            readonly AdRequest request = new AdRequest();
            public Builder AddTestDevice(string deviceId) { request.testDevices.Add(deviceId); return this; }
            public AdRequest Build() => request;
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { public string Message; }

    public class Reward : EventArgs { public string Type; public double Amount; }

    // What the interstitial and the rewarded ad share.
    public class Ad
    {
        // How many of the next loads fail; only a test sets it.
        public static int failLoads;
        // The unit ids of the ads shown, for the host to report.
        public static readonly List<string> shown = new List<string>();

        readonly string adUnitId;
        bool loaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdClosed;

        public Ad(string adUnitId) => this.adUnitId = adUnitId;

        // A failure is reported on a later frame, after LoadAd has returned.
        public void LoadAd(AdRequest request)
        {
            if (failLoads > 0)
            {
                failLoads--;
                Engine.later.Add(() => OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No fill" }));
            }
            else loaded = true;
        }

        public bool IsLoaded() => loaded;

        public virtual void Show()
        {
            loaded = false;
            shown.Add(adUnitId);
            Engine.later.Add(() => OnAdClosed?.Invoke(this, EventArgs.Empty));
        }

        public void Destroy() => loaded = false;
    }

    public class InterstitialAd : Ad
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class RewardedAd : Ad
    {
        public event EventHandler<Reward> OnUserEarnedReward;

        public RewardedAd(string adUnitId) : base(adUnitId) { }

        // The test ad is always watched to the end.
        public override void Show()
        {
            OnUserEarnedReward?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
            base.Show();
        }
    }
}
