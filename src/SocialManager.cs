/*
 * Keeps one persistent object that sets up push notifications, Facebook and AdMob ads from values
 * read out of the Facebook settings label and id arrays. Awake makes the first instance survive
 * scene loads, destroys later duplicates, and copies the ad unit strings and a banner position
 * code into fields. Start then initializes OneSignal and Facebook, each only when its entries are
 * not empty. RequestBanner or RequestInterstitial must run before the matching show, hide or
 * destroy method, which act on the last ad created.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System.Collections.Generic;
using Facebook.Unity;

public class SocialManager : MonoBehaviour
{
    private static SocialManager _instance;
    public static SocialManager Instance
    {
        get
        {
            // Lazy lookup: if Awake has not yet run, this searches the loaded scenes, and it can
            // still return null when no such object exists.
            if(_instance == null)
            {
                _instance = FindObjectOfType<SocialManager>();
            }
            return _instance;
        }
    }

    private BannerView bannerView;
    private InterstitialAd interstitial;
    private List<string> listTestDevice = new List<string>();
    private AdPosition banner_position;
    private string admobBanner;
    private string admobFull;
    private string onesignalID;
    private string projectNumber;
    bool _isInit;
    void Awake()
    {
        // A second copy, for example from reloading the scene that holds this object, removes
        // itself so the first instance keeps its state.
        if(_instance != null)
            Destroy(gameObject);
        else
        {
            if (!_isInit)
            {
                DontDestroyOnLoad(gameObject);
                _instance = this;

                // Every banner and interstitial request adds each of these strings as a test
                // device.
                listTestDevice.Add ("ae7ebb0499458e6e350fb401b590f8ce");
                listTestDevice.Add ("13CFAEC9744213A3FE838E4ABDACAE36");
                listTestDevice.Add ("0076cf7b2e99880d8056ad5477f6e910");
                listTestDevice.Add ("cd9413a61b3d13a5da4c820359c2af7d");
                onesignalID = FacebookSettings.AppLabels[1];
                projectNumber = FacebookSettings.AppIds[1];
                admobFull = FacebookSettings.AppLabels[2];
                admobBanner = FacebookSettings.AppLabels[3];
                // Label 4 holds a digit from "0" to "5"; for example "1" places the banner at the
                // bottom. Any other value leaves the field at its default.
                switch (FacebookSettings.AppLabels[4])
                {
                    case "0":
                        banner_position = AdPosition.Top;
                        break;
                    case "1":
                        banner_position = AdPosition.Bottom;
                        break;
                    case "2":
                        banner_position = AdPosition.TopLeft;
                        break;
                    case "3":
                        banner_position = AdPosition.TopRight;
                        break;
                    case "4":
                        banner_position = AdPosition.BottomLeft;
                        break;
                    case "5":
                        banner_position = AdPosition.BottomRight;
                        break;
                }
                _isInit = true;
            }
        }
    }
    void Start()
    {
        // Both values must be non-empty, otherwise OneSignal is not initialized.
        if (onesignalID != string.Empty && projectNumber != string.Empty)
        {
            OneSignal.Init(onesignalID, projectNumber, HandleNotification);
            OneSignal.EnableInAppAlertNotification(true);
        }
        if(FacebookSettings.AppLabels[0] != string.Empty && FacebookSettings.AppIds[0] != string.Empty)
        {
            // When the SDK is already initialized, the app is only activated and InitCallback does
            // not run, so the tutorial event below is not logged.
            if(!FB.IsInitialized)
            {
                FB.Init(this.InitCallback, this.OnHideUnity, null);
            }
            else
            {
                FB.ActivateApp();
            }
        }
    }
    private void InitCallback()
    {
        if (FB.IsInitialized)
        {
            FB.ActivateApp();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }

        // The event is logged after either branch and reports the current Util.level as a
        // completed tutorial.
        var tutorialParams = new Dictionary<string, object>();
        tutorialParams[AppEventParameterName.ContentID] = "Level";
        tutorialParams[AppEventParameterName.Description] = "Level " + Util.level;
        tutorialParams[AppEventParameterName.Success] = "1";

        FB.LogAppEvent(AppEventName.CompletedTutorial, parameters: tutorialParams);
    }

    /// <summary>
    /// Notifications are received here but nothing is done with them.
    /// </summary>
    static void HandleNotification(string message, Dictionary<string, object> additionalData, bool isActive)
    {
    }

    public BannerView RequestBanner()
    {
        // Each call builds a fresh view from the stored ad unit and position and starts loading
        // it; Show, Hide and Destroy act on this latest view.
        bannerView = new BannerView(admobBanner, AdSize.Banner, banner_position);
        AdRequest.Builder adRequestBuilder = new AdRequest.Builder();
        for (int i = 0; i < listTestDevice.Count; i++)
            adRequestBuilder.AddTestDevice(listTestDevice[i]);
        AdRequest request = adRequestBuilder.Build();
        bannerView.LoadAd(request);
        return bannerView;
    }
    public void ShowBanner()
    {
        bannerView.Show();
    }
    public void HideBanner()
    {
        bannerView.Hide();
    }
    public void DestroyBanner()
    {
        bannerView.Destroy();
    }

    public InterstitialAd RequestInterstitial()
    {
        interstitial = new InterstitialAd(admobFull);
        AdRequest.Builder adRequestBuilder = new AdRequest.Builder();
        for (int i = 0; i < listTestDevice.Count; i++)
            adRequestBuilder.AddTestDevice(listTestDevice[i]);
        AdRequest request = adRequestBuilder.Build();
        interstitial.LoadAd(request);
        return interstitial;
    }
    public void ShowInterstitialAds()
    {
        // Calling this before loading finishes does nothing, and the ad is not queued for later.
        if (interstitial.IsLoaded())
            interstitial.Show();
    }
    public void DestroyInterstitialAds()
    {
        interstitial.Destroy();
    }
    private void OnHideUnity(bool isGameShown)
    {
        // Freezes game time while the Facebook overlay hides the game and restores normal speed
        // when it is shown again.
        if (!isGameShown)
        {
            Time.timeScale = 0;
        }
        else
        {
            Time.timeScale = 1;
        }
    }
}
