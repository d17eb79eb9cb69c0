/*
 * Runs the game's ads. Start creates and loads an AdMob banner at the bottom of the screen and an
 * interstitial, registers the Maio callbacks and starts Maio, and wires the reward button so that
 * a click opens the matching wagon event panel through WagonMgr. Rewarded video plays through
 * Unity Ads. showVideoAd stores the requested AdType in crntAdType, and the completion callback
 * reads it later to grant the big or fast wagon bonus. Each interstitial is used once: every
 * close, load failure or leave event destroys it and requests a new one.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using UnityEngine.UI;
using UniRx;
using Google2u;

public class AdMgr : SingletonMonoBehaviour<AdMgr>
{
    public AdBtnCtrl adBtn;
    private BannerView bannerView;
    private InterstitialAd interstitialAd;
    /// <summary>
    /// Asks Unity Ads on each read whether the placement named by INTEGRATION_ID is ready; nothing
    /// is cached.
    /// </summary>
    public bool VideoAdIsReady
    {
        get
        {
            return Advertisement.IsReady(INTEGRATION_ID);
        }
    }
    // android
    private string Admob_Android_Banner = "<ADMOB_ANDROID_BANNER_ID>";
    private string Admob_Android_Interstitial = "<ADMOB_ANDROID_INTERSTITIAL_ID>";
    private string Admob_Android_Video = "<ADMOB_ANDROID_VIDEO_ID>";
    private string UnityAds_Android = "<UNITY_ADS_ANDROID_GAME_ID>";
    /// <summary>
    /// The same placement name is used by VideoAdIsReady, showUnityAds and its log message, so
    /// changing it here changes all three.
    /// </summary>
    private string INTEGRATION_ID = "rewardedVideo";

    private string Maio_Android_MEDIA_ID = "49f0d40c00f0478c9ac12668cc3fc2b1";
    private string Maio_iOS_MEDIA_ID = "<MAIO_iOS_MEDIA_ID>";

    /// <summary>
    /// Set when an ad starts and read only when its result arrives, so a second request made before
    /// the first finishes changes which reward is granted.
    /// </summary>
    private AdType crntAdType;

    private readonly Queue<System.Action> _mainQueue = new Queue<System.Action>();

    // Use this for initialization
    void Start()
    {
        AdmobRequestBanner();
        AdmobRequestInterstitial();
        initMaio();

        // buttons
        adBtn.GetComponent<Button>()
            .OnClickAsObservable()
            .Subscribe(x =>
            {
                // The panel is chosen from the button's adType at click time. GetItem matches no
                // case and opens nothing, but initBtn still resets the button.
                switch (adBtn.adType)
                {
                    case AdType.Big:
                        WagonMgr.Instance.showBigWagonEventPnl();
                        break;
                    case AdType.Fast:
                        WagonMgr.Instance.showFastWagonEventPnl();
                        break;
                }
                adBtn.initBtn();
            });
    }


    public void showAdBtn(AdType adType)
    {
        adBtn.showBtn(adType);
    }

    /// <summary>
    /// A GetItem value matches no case and returns string.Empty. A key missing from the language
    /// table comes back as "---" from DBMgr.getStr.
    /// </summary>
    public string getAdBtnDes(AdType adType)
    {
        string myDes = string.Empty;

        switch (adType)
        {
            case AdType.Big:
                myDes = DBMgr.Instance.getStr("moreCap");
                break;
            case AdType.Fast:
                myDes = DBMgr.Instance.getStr("spdUp");
                break;
        }

        return myDes;
    }

    // Admob banner
    private void AdmobRequestBanner()
    {
        string adUnitId = Admob_Android_Banner;

        // Create a smart banner at the bottom of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
        // Load a banner ad.
        bannerView.LoadAd(createAdmobAdRequest());
    }

    /// <summary>
    /// bannerView is created in Start, so this can only be called after Start has run.
    /// </summary>
    public void showAdmobBanner(bool isActive)
    {
        if (isActive)
        {
            bannerView.Show();
        }
        else
        {
            bannerView.Hide();
        }
    }

    //Admob Interstitial
    public void AdmobRequestInterstitial()
    {
        #region Interstitial SetUp
        // Each call builds a new InterstitialAd and subscribes the handlers to that instance only.
        // Callers destroy the previous instance first, as the three handlers below do.
        string adUnitId = Admob_Android_Interstitial;

        // Create an interstitial.
        interstitialAd = new InterstitialAd(adUnitId);
        // Register for ad events.
        interstitialAd.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitialAd.OnAdClosed += HandleInterstitialClosed;
        interstitialAd.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        // Load an interstitial ad.
        interstitialAd.LoadAd(createAdmobAdRequest());
        #endregion
    }

    /// <summary>
    /// When no ad is loaded, the panel is told false at once, so the game goes on without waiting.
    /// The true call comes only later, from the close or leave handler.
    /// </summary>
    public void showInterstitial()
    {
        if (interstitialAd != null && interstitialAd.IsLoaded())
        {
            interstitialAd.Show();
        }
        else
        {
            WagonMgr.Instance.showInterstitialPnl(false);
        }
    }

    /// <summary>
    /// Destroys the shown ad, starts loading the next one, then tells the panel the ad is over.
    /// </summary>
    void HandleInterstitialClosed(object sender, System.EventArgs args)
    {
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        AdmobRequestInterstitial();

        WagonMgr.Instance.showInterstitialPnl(true);
    }
    /// <summary>
    /// Starts a new load at once. The panel is not notified here, because showInterstitial already
    /// reports false whenever nothing is loaded.
    /// </summary>
    void HandleInterstitialFailedToLoad(object sender, System.EventArgs args)
    {
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        AdmobRequestInterstitial();
    }
    void HandleInterstitialLeftApplication(object sender, System.EventArgs args)
    {
        if (interstitialAd != null)
        {
            interstitialAd.Destroy();
        }
        AdmobRequestInterstitial();

        WagonMgr.Instance.showInterstitialPnl(true);  // the destroyed ad's close event never comes
    }
    private AdRequest createAdmobAdRequest()
    {
        return new AdRequest.Builder().Build();
    }


    /// <summary>
    /// Records which reward this ad is for, then tries Unity Ads. The returned value only says
    /// whether a show began; the reward itself arrives later through HandleUnityAdsResult.
    /// </summary>
    public bool showVideoAd(AdType aType)
    {
        crntAdType = aType;
        bool result = false;

        if (!result)
        {
            result = showUnityAds();
        }

        return result;
    }

    private bool showUnityAds()
    {
        // When the placement is not ready, this returns false and shows nothing, so the caller can
        // react.
        if (!Advertisement.IsReady(INTEGRATION_ID))
        {
            Debug.Log(string.Format("Ads not ready for zone '{0}'", INTEGRATION_ID));
            return false;
        }

        var options = new ShowOptions { resultCallback = HandleUnityAdsResult };

        Advertisement.Show(INTEGRATION_ID, options);

        return true;
    }

    /// <summary>
    /// Only Finished grants the reward. Skipped and Failed only write to the log.
    /// </summary>
    void HandleUnityAdsResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                unityAdSuccess();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                adSkipped();
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                adFailed();
                break;
        }
    }

    /// <summary>
    /// For Maio, the reward is granted only when OnFinishedAd reports that the ad was not skipped.
    /// Close and failure only write to the log. Maio.Start is called with the Android media ID.
    /// </summary>
    private void initMaio()
    {
        Maio.OnInitialized += delegate ()
        {
            Debug.LogFormat("Maio.OnInitialized()");
        };
        Maio.OnChangedCanShow += delegate (string zoneId, bool newValue)
        {
            Debug.LogFormat("Maio.OnChangedCanShow('{0}', {1})", zoneId, newValue);
        };
        Maio.OnStartAd += delegate (string zoneId)
        {
            Debug.LogFormat("Maio.OnStartAd('{0}')", zoneId);
        };
        Maio.OnFinishedAd += delegate (string zoneId, int playtime, bool skipped, string rewardParam)
        {
            Debug.LogFormat("Maio.OnFinishedAd('{0}', {1}, {2}, '{3}')", zoneId, playtime, skipped, rewardParam);
            if (!skipped)
            {
                maioSuccess();
            }
        };
        Maio.OnClickedAd += delegate (string zoneId)
        {
            Debug.LogFormat("Maio.OnClickedAd('{0}')", zoneId);
        };
        Maio.OnClosedAd += delegate (string zoneId)
        {
            adSkipped();
            Debug.LogFormat("Maio.OnClosedAd('{0}')", zoneId);
        };
        Maio.OnFailed += delegate (string zoneId, Maio.FailReason reason)
        {
            adFailed();
            Debug.LogFormat("Maio.OnFailed({0}, {1})", zoneId == null ? "null" : "'" + zoneId + "'", reason);
        };

        Maio.Start(Maio_Android_MEDIA_ID);
    }

    /// <summary>
    /// Shows a Maio ad and returns true only when Maio reports that it can show one.
    /// </summary>
    private bool showMaio()
    {
        if (Maio.CanShow())
        {
            Maio.Show();
            return true;
        }

        return false;
    }

    /// <summary>
    /// Shared by both networks through maioSuccess. A GetItem request grants nothing.
    /// </summary>
    void unityAdSuccess()
    {
        switch (crntAdType)
        {
            case AdType.Big:
                WagonMgr.Instance.doBigWagon();
                break;
            case AdType.Fast:
                WagonMgr.Instance.doFastWagon();
                break;
        }
    }

    void maioSuccess()
    {
        unityAdSuccess();
    }

    void adSkipped()
    {
        Debug.Log("ad skipped");
    }

    void adFailed()
    {
        Debug.Log("ad failed");
    }

    /// <summary>
    /// Any reachable network, carrier or local, counts as online. NotReachable returns false.
    /// </summary>
    private bool tCheckInternet()
    {
        bool result = false;
        switch (Application.internetReachability)
        {
            case NetworkReachability.NotReachable:
                result = false;
                break;
            case NetworkReachability.ReachableViaCarrierDataNetwork:
                result = true;
                break;
            case NetworkReachability.ReachableViaLocalAreaNetwork:
                result = true;
                break;
        }
        return result;
    }
}

public enum AdType { Big, Fast, GetItem }
