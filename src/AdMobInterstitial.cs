using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Wraps a single interstitial. A new ad object is created and loaded on start, after each close,
/// and 30 s after a failed load.
/// </summary>
public class AdMobInterstitial : IAd
{
    private InterstitialAd interstitial;

    public void Init()
    {
        Request();
    }

    public bool IsLoaded()
    {
        return interstitial.IsLoaded();
    }

    public void Request()
    {
        interstitial = new InterstitialAd(AdMobManager.AD_UNIT_ID_INTERSTITIAL);

        AdRequest request = new AdRequest.Builder()
            .AddTestDevice(AdMobManager.TEST_DEVICE_ID)
            .Build();

        //AdMob sends the interstitial and we loaded
        interstitial.LoadAd(request);
        // The handlers are attached after LoadAd. An immediate failure event raised inside LoadAd
        // would be missed.
        interstitial.OnAdFailedToLoad += delegate (object sender, AdFailedToLoadEventArgs args)
        {
            //Failed to load, we will try later
            AdMobManager.Instance.StartExternalCoroutine(RetrySoon());
            IEnumerator RetrySoon()
            {
                yield return new WaitForSecondsRealtime(AdMobManager.AD_REQUEST_RETRY_TIME);
                // The failed ad is destroyed before it is replaced, like a closed one.
                interstitial.Destroy();
                Request();
            }
        };
        interstitial.OnAdClosed += delegate (object sender, System.EventArgs args)
        {
            // Each closed interstitial is destroyed and replaced, because a shown ad is not
            // reused.
            interstitial.Destroy();
            Request();
        };
    }

    public void Show()
    {
        // We always check if there is an interstitial loaded
        if (interstitial.IsLoaded())
            interstitial.Show();
    }
}
