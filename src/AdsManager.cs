/*
 * Rotates full-screen adverts across several ad networks and plays rewarded videos through Unity
 * Ads, keeping all state in static fields behind a lazily created single instance. InitiateAds
 * must run first: it loads the AdMob banner and interstitial, starts Heyzap, caches a Chartboost
 * interstitial and restores the rotation position from PlayerPrefs. Each ShowAd call shows the
 * network for the current position, then advances and saves it. ShowRewardAd holds the caller's
 * success and failure callbacks in static fields until HandleShowResult reports the outcome.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Heyzap;
using UnityEngine.Advertisements;
using ChartboostSDK;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdsManager
{
    private static AdsManager instance;
    private string ADMOB_ID_BANNER = "YOUR_ADMOB_BANNER_UNIT_ID";
    private string ADMOB_ID_INTERSTITIAL = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";
    /// <summary>
    /// Set only after an initialisation done while ads are enabled, so a call made with isEnabled
    /// false leaves InitiateAds free to run again later.
    /// </summary>
    private static bool isInit = false;


    /// <summary>
    /// Held only for the current reward video; each ShowRewardAd call overwrites both, so every
    /// caller shares them.
    /// </summary>
    private static Action _handleFinished;
    private static Action _handleFailed;


    public static BannerView bannerView;
    public static InterstitialAd interstitial;
    /// <summary>
    /// Rotation position, persisted under AD_TO_SHOW; -1 means no value has been saved yet.
    /// </summary>
    private static int adToShow = -1;

    public AdsManager()
    {

    }

    public static bool isEnabled = true;


    public static AdsManager GetInstance()
    {
        if (instance == null)
        {
            instance = new AdsManager();
        }

        return instance;
    }

    public void InitiateAds()
    {
        if (isInit) return;

        // Read before the enabled check, so the rotation position is restored even when ads are
        // off.
        adToShow = PlayerPrefs.GetInt("AD_TO_SHOW", -1);

        if (isEnabled)
        {
            RequestBanner();
            RequestInterstitial();
            HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", 0);
            adToShow = PlayerPrefs.GetInt("AD_TO_SHOW", -1);
            Chartboost.cacheInterstitial(CBLocation.Default);

            isInit = true;

        }
    }

    /// <summary>
    /// Positions 0 to 4 pick Chartboost, AdMob, Unity video when ready, Heyzap and Unity video. For
    /// example, a saved -1 matches no case, shows nothing and stores 0. After position 4 the stored
    /// value is 5, which the next call wraps back to 0, so the cycle has five turns.
    /// </summary>
    public static void ShowAd()
    {
        if (isEnabled)
        {
            if (adToShow > 4)
            {
                adToShow = 0;
            }
            switch (adToShow)
            {
                case 4:
                    Advertisement.Show("video");

                    break;
                case 1:
                    ShowInterstitial();
                    // An interstitial shows once, so the next AdMob turn needs a new one.
                    GetInstance().RequestInterstitial();
                    break;
                case 2:
                    if (Advertisement.IsReady("video"))
                    {
                        Advertisement.Show("video");
                    }
                    break;
                case 3:
                    HZInterstitialAd.Show();
                    break;
                case 0:
                    Chartboost.showInterstitial(CBLocation.Default);
                    // Caching again right after showing keeps a Chartboost interstitial loading
                    // for the next time position 0 comes round.
                    Chartboost.cacheInterstitial(CBLocation.Default);
                    break;

            }

            Debug.Log(adToShow + "Ad Called");
            adToShow++;

            // Saving after every call lets the rotation resume where it stopped in the next
            // session.
            PlayerPrefs.SetInt("AD_TO_SHOW", adToShow);
            PlayerPrefs.Save();
        }

    }

    /// <summary>
    /// Uses the bannerView created by InitiateAds.
    /// </summary>
    public static void ShowBannerAd()
    {
        if (isEnabled)
        {
            bannerView.Show();
        }
    }

    public static void HideAdMobBanner()
    {
        if (isEnabled)
        {
            bannerView.Hide();
        }
    }

    public static void ShowBannerAd2()
    {
        if (isEnabled)
        {
        }
    }

    public static void HideAdMobBanner2()
    {
        if (isEnabled)
        {
        }
    }

    /// <summary>
    /// Every AdMob load uses this request, which registers the simulator as a test device.
    /// </summary>
    private AdRequest CreateAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice("SIMULATOR")
            .Build();
    }

    /// <summary>
    /// Replaces the shared bannerView with a newly loading banner of the standard size at the
    /// bottom of the screen.
    /// </summary>
    private void RequestBanner()
    {
        if (isEnabled)
        {
            bannerView = new BannerView(ADMOB_ID_BANNER, AdSize.Banner, AdPosition.Bottom);
            bannerView.LoadAd(CreateAdRequest());
        }
    }

    private void RequestInterstitial()
    {
        if (isEnabled)
        {
            interstitial = new InterstitialAd(ADMOB_ID_INTERSTITIAL);
            interstitial.LoadAd(CreateAdRequest());
        }

    }


    private static void ShowInterstitial()
    {
        if (isEnabled)
        {
            interstitial.Show();
        }

    }

    /// <summary>
    /// An empty zone id becomes null, which the reward path's warning reports as the default
    /// placement.
    /// </summary>
    public static bool IsReady(string zoneID)
    {

        if (string.IsNullOrEmpty(zoneID))
            zoneID = null;
        return Advertisement.IsReady(zoneID);
    }

    /// <summary>
    /// The outcome reaches the caller only through the two callbacks: the failure callback runs at
    /// once when the placement is not ready, and otherwise HandleShowResult decides later.
    /// </summary>
    public static void ShowRewardAd(string zoneID, Action handleFinished, Action handleFailed)
    {
        zoneID = "rewardedVideo";
        if (string.IsNullOrEmpty(zoneID))
            zoneID = null;

        _handleFinished = handleFinished;
        _handleFailed = handleFailed;

        if(Advertisement.IsReady(zoneID))
        {
            Debug.Log("Showing ad now...");
            var options = new ShowOptions { resultCallback = HandleShowResult };
            Advertisement.Show(zoneID, options);
        }
        else // Advert isn't ready...
        {
            // Either callback may be null; a null one is skipped.
            if (!object.ReferenceEquals(_handleFailed, null))
                _handleFailed();

            Debug.LogWarning(string.Format("Unable to show ad. The ad placement zone {0} is not ready.", object.ReferenceEquals(zoneID, null) ? "default" : zoneID));
        }

    }

    /// <summary>
    /// Only a finished view counts as success; a skipped view is treated like a failure and runs
    /// _handleFailed.
    /// </summary>
    private static void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
               


                if (!object.ReferenceEquals(_handleFinished, null))
                    _handleFinished();




                break;
            case ShowResult.Skipped:
                Debug.LogWarning("The ad was skipped before reaching the end.");

                if (!object.ReferenceEquals(_handleFailed, null))
                    _handleFailed();

                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");

                if (!object.ReferenceEquals(_handleFailed, null))
                    _handleFailed();

                break;
        }
    }

    public static void HZBannerShow()
    {
        if (isEnabled)
        {
        }
    }

    public static void HZBannerHide()
    {
    }

    /// <summary>
    /// Opens the game's store page through the market scheme; ShowMore opens a publisher search the
    /// same way.
    /// </summary>
    public static void ShowRate()
    {
        Application.OpenURL("market://details?id=com.nordalin.carracing");
    }

    public static void ShowMore()
    {
        Application.OpenURL("market://search?q=pub:NordaLin");
    }






}
