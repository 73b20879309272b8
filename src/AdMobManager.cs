using System.Collections;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.EventSystems;

// https://developers.google.com/admob/unity/quick-start
public class AdMobManager : MonoBehaviour
{
    // Singleton property
    public static AdMobManager Instance { get; private set; }

    // https://apps.admob.com/inventory/app/list
    // Only one interstitial and one rewarded video per app, so from different scenes just use static final one
    public const string AD_UNIT_ID_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
    /// <summary>
    /// Rewarded video is turned off, so this unit id is never requested.
    /// </summary>
    public const string AD_UNIT_ID_REWARDED_VIDEO = null;
    public const bool USE_INTERSTITIAL = true;
    public const bool USE_REWARDED_VIDEO = false;

    public const string APP_ID = "YOUR_ADMOB_APP_ID";
    public const float AD_REQUEST_RETRY_TIME = 30f;

    public const string TEST_DEVICE_ID = "YOUR_TEST_DEVICE_ID";


    // Showing ADs very frequently can lead to penalization
    private const int GAMEOVERS_TO_AD = 2;
    private const float MIN_TIME_TO_AD = 3 * 60; //en segundos

    private GUIStyle style;
    private Texture2D blackPixel;
    private bool tempEventSystem = false;
    private bool tempStandaloneInputModule = false;

    private float tempTimeScale = 1f;


    private int gameOvers = 0;
    private float timeSinceLastAd;

    private bool isOpeningAd = false;


    public AdMobInterstitial adMobInterstitial { get; private set; }
    public AdMobRewardedVideo adMobRewardedVideo { get; private set; }


    private void Awake()
    {
        Instance = this;

        // Initialize the Google Mobile Ads SDK.
        MobileAds.Initialize(APP_ID);

        adMobInterstitial = new AdMobInterstitial();
        adMobRewardedVideo = new AdMobRewardedVideo();


        DontDestroyOnLoad(gameObject);
    }

    private void Start()
    {
        LoadGUI();
        adMobInterstitial.Init();
    }

	/// <summary>
	/// Draws a black full-screen overlay with a message while the ad is being opened.
	/// </summary>
	void OnGUI()
	{
		if (!isOpeningAd)
			return;
		
		GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), blackPixel);
		GUI.Label(new Rect(0, 0, Screen.width, Screen.height), "Opening advertisement...", style);
	}

    private void LoadGUI()
    {
        style = new GUIStyle();
        style.normal.textColor = Color.white;
        style.fontSize = 25;
        style.alignment = TextAnchor.MiddleCenter;

        blackPixel = new Texture2D(1, 1);
        blackPixel.SetPixel(0, 0, Color.black);
        blackPixel.Apply();
    }


    public void ShowInterstitial()
    {
        ShowAd(adMobInterstitial);
    }
    public void ShowRewardedVideo(Action onRewardCallback)
    {
        adMobRewardedVideo.SetRewardCallback(onRewardCallback);
        ShowAd(adMobRewardedVideo);
    }


    /// <summary>
    /// The counter rises even when no ad is loaded, so the first loaded call after that can show at
    /// once.
    /// </summary>
    public void ShowAd(IAd ad)
    {
        // Counts the game overs since the last ad
        gameOvers++;

        // Showing the ad can give the chance to the ad to be loaded, and don't wasting ads locally
        if (ad.IsLoaded())
        {
            if (gameOvers < GAMEOVERS_TO_AD)
            {
                return;
            }

            // Unscaled time is used so that the paused timeScale does not stretch the interval.
            if (Time.unscaledTime - timeSinceLastAd < MIN_TIME_TO_AD)
            {
                return;
            }

            // Small delay show ad (Our Ad pauses/resumes time, but showing the ad rapidly can freeze the time in a non-expected state)
            StartCoroutine(Ad());

            IEnumerator Ad()
            {
                // Pause time, show ad, resume time, all residual code will be carried on next frame
                isOpeningAd = true;
                PauseTimeAndInput();

                // Message will appear "Opening advertisement..."
                yield return new WaitForSecondsRealtime(1.5f);

                // Advertisement full screen is shown
                ad.Show();

                // The advertisement is loading, time is paused, wait
                yield return new WaitForSecondsRealtime(0.5f);

                // Resume time
                ResumeTimeAndInput();
                gameOvers = 0;

				isOpeningAd = false;
            }
        }

        // This resets on every call, shown or not. Calls spaced less than 180 s apart therefore
        // keep pushing the next ad further away.
        timeSinceLastAd = Time.unscaledTime;
    }


    public void StartExternalCoroutine(IEnumerator routine)
    {
        StartCoroutine(routine);
    }

    /// <summary>
    /// The previous enabled flags are stored so that resuming restores them rather than forcing
    /// input on.
    /// </summary>
    private void PauseTimeAndInput()
    {
        EventSystem currentESystem = FindObjectOfType<EventSystem>();
        StandaloneInputModule currentInputModule = FindObjectOfType<StandaloneInputModule>();
        // Pause all input
        if (currentESystem)
        {
            tempEventSystem = currentESystem.enabled;
            currentESystem.enabled = false;
        }
        if (currentInputModule)
        {
            tempStandaloneInputModule = currentInputModule.enabled;
            currentInputModule.enabled = false;
        }

        // Pause time
        tempTimeScale = Time.timeScale;
        Time.timeScale = 0;
    }


    private void ResumeTimeAndInput()
    {
        EventSystem currentESystem = FindObjectOfType<EventSystem>();
        StandaloneInputModule currentInputModule = FindObjectOfType<StandaloneInputModule>();
        // Resume all input
        if (currentESystem)
        {
            currentESystem.enabled = tempEventSystem;
        }
        if (currentInputModule)
        {
            currentInputModule.enabled = tempStandaloneInputModule;
        }

        // Resume time only if any other object or clousure did not modified the time value (0)
        if (Time.timeScale == 0)
        {
            Time.timeScale = tempTimeScale;
        }
    }


}
