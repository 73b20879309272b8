using System;
using System.Collections;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps a single rewarded video, like AdMobInterstitial. Nothing is requested while rewarded video
/// is turned off in AdMobManager.
/// </summary>
public class AdMobRewardedVideo : IAd
{
    private RewardedAd rewardedAd;
    private Action onRewardCallback;

    public AdMobRewardedVideo()
    {
        if (AdMobManager.USE_REWARDED_VIDEO)
            Request();
    }

    public bool IsLoaded()
    {
        return rewardedAd != null && rewardedAd.IsLoaded();
    }

    // The callback is called when the user earns the reward.
    public void SetRewardCallback(Action callback)
    {
        onRewardCallback = callback;
    }

    private void Request()
    {
        rewardedAd = new RewardedAd(AdMobManager.AD_UNIT_ID_REWARDED_VIDEO);
        rewardedAd.OnUserEarnedReward += delegate (object sender, Reward reward)
        {
            if (onRewardCallback != null)
                onRewardCallback();
        };
        //Failed to load, we will try later
        rewardedAd.OnAdFailedToLoad += delegate (object sender, AdFailedToLoadEventArgs args)
        {
            AdMobManager.Instance.StartExternalCoroutine(RetrySoon());
        };
        // A watched video is not reused
        rewardedAd.OnAdClosed += delegate (object sender, EventArgs args)
        {
            Request();
        };

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice(AdMobManager.TEST_DEVICE_ID)
            .Build();
        rewardedAd.LoadAd(request);
    }

    private IEnumerator RetrySoon()
    {
        yield return new WaitForSecondsRealtime(AdMobManager.AD_REQUEST_RETRY_TIME);
        Request();
    }

    public void Show()
    {
        // We always check if there is a video loaded
        if (IsLoaded())
            rewardedAd.Show();
    }
}
