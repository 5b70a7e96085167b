/*
 * Loads and shows Google Mobile Ads banner, interstitial and rewarded-video ads, and skips showing
 * banners and interstitials once GameManager reports a purchase. Start requests the banner and the
 * rewarded video. An interstitial is requested only when another script calls RequestInterstitial,
 * and its load event then tries to show it at once. A failed banner load hands AppUtils.DoAction a
 * callback that runs RequestBanner again, with 30f as its second argument. Every load call builds
 * a new request from createAdRequest, so all three ad types share the same targeting.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using System;

public class AdmobManager : MonoBehaviour
{
    /// <summary>
    /// The current banner; RequestBanner destroys the previous one before replacing it, so this
    /// field holds at most one live banner.
    /// </summary>
    BannerView bannerView;
    /// <summary>
    /// Null until RequestInterstitial runs; ShowInterstitial is reached only from this ad's load
    /// event, so by then it is set.
    /// </summary>
    InterstitialAd interstitial;
    /// <summary>
    /// Holds the plugin's shared RewardBasedVideoAd.Instance rather than an object created here.
    /// </summary>
    RewardBasedVideoAd rewardBasedVideo;
    float deltaTime;

    /// <summary>
    /// Set in Awake, so other scripts can use it from their Start onward; a second AdmobManager in
    /// the scene would overwrite it.
    /// </summary>
    public static AdmobManager Instance { get; set; }
    // Use this for initialization
    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Awake has already set Instance, so callbacks arriving from these requests can reach this
        // component through it.
        RequestBanner();
        RequestRewardBasedVideo();
    }
    
    // Returns an ad request with custom ad targeting.
    public AdRequest createAdRequest()
    {
        // Fixed targeting: keyword, gender, birthday, the child-directed flag set to false, and
        // one extra key/value pair; changing it here affects banner, interstitial and video
        // requests alike.
        return new AdRequest.Builder()
                .AddKeyword("game")
                .SetGender(Gender.Male)
                .SetBirthday(new DateTime(1985, 1, 1))
                .TagForChildDirectedTreatment(false)
                .AddExtra("color_bg", "9B30FF")
                .Build();
    }
    
    void Update()
    {
        if (GameManager.Instance.IsPurchased)
            return;
    }

    public void RequestBanner()
    {
        string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
        // The old banner is destroyed before a new one replaces it; the handlers below were
        // attached to that old object, so they are attached again to the new one.
        if (bannerView != null)
            bannerView.Destroy();
        // Create a smart banner at the top of the screen.
        bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);

        // Register for ad events.
        bannerView.OnAdLoaded += this.HandleAdLoaded;
        // Failure starts the retry in HandleAdFailedToLoad; each retry builds a new banner through
        // this same method.
        bannerView.OnAdFailedToLoad += this.HandleAdFailedToLoad;
        bannerView.OnAdOpening += this.HandleAdOpened;
        bannerView.OnAdClosed += this.HandleAdClosed;
        bannerView.OnAdLeavingApplication += this.HandleAdLeftApplication;

        // Load a banner ad.
        bannerView.LoadAd(createAdRequest());
    }

  

    public void RequestInterstitial()
    {
        string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
        // Same replacement rule as the banner: destroy first so only one interstitial object
        // exists.
        if (interstitial != null)
            interstitial.Destroy();

        // Create an interstitial.
        interstitial = new InterstitialAd(adUnitId);

        // Register for ad events.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // The Loaded handler calls ShowInterstitial, so a successful load leads straight to a show
        // attempt.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        interstitial.OnAdOpening += HandleInterstitialOpened;
        interstitial.OnAdClosed += HandleInterstitialClosed;
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;

        // Load an interstitial ad.
        interstitial.LoadAd(createAdRequest());
    }

    private void RequestRewardBasedVideo()
    {
        // The ad unit id is passed to LoadAd below, because the video object is the shared plugin
        // instance and not built per ad unit.
        string adUnitId = "INSERT_ANDROID_REWARD_BASED_VIDEO_AD_UNIT_ID_HERE";

        // Handlers are added with +=; this private method is called only from Start, so each
        // handler is attached once per component.
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += this.HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += this.HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += this.HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += this.HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += this.HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += this.HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += this.HandleRewardBasedVideoLeftApplication;

        // Load the rewarded video ad with the compatible ad request.
        rewardBasedVideo.LoadAd(createAdRequest(),adUnitId);
    }

    /// <summary>
    /// A purchase blocks only showing; hiding always runs. Both branches need bannerView, which
    /// Start creates.
    /// </summary>
    public void ShowBanner(bool show = true)
    {
        if (show)
        {
            if (GameManager.Instance.IsPurchased)
                return;
            this.bannerView.Show();
        }
        else
        {
            this.bannerView.Hide();
        }
    }

    /// <summary>
    /// Three checks in order: purchase, current screen, then load state. If an early check returns,
    /// the loaded ad stays cached and nothing here calls this method again.
    /// </summary>
    void ShowInterstitial()
    {
        if (GameManager.Instance.IsPurchased)
            return;

        // Interstitials appear only while the KetQuaScreen screen is current.
        if (ScreenManager.Instance.CurrentScreen != GAME_SCREEN.KetQuaScreen)
            return;

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
        }
        else
        {
            print("Interstitial is not ready yet.");
        }
    }

    /// <summary>
    /// Unlike the banner and interstitial, this path has no purchase check.
    /// </summary>
    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
        }
        else
        {
            print("Reward based video ad is not ready yet.");
        }
    }

    #region Banner callback handlers

    public void HandleAdLoaded(object sender, EventArgs args)
    {
        print("HandleAdLoaded event received.");
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleFailedToReceiveAd event received with message: " + args.Message);


        // Runs RequestBanner again through AppUtils.DoAction with 30f, so repeated failures keep
        // starting new requests.
        AppUtils.DoAction(()=> {

            this.RequestBanner();

        },30f);

        

    }

    public void HandleAdOpened(object sender, EventArgs args)
    {
        print("HandleAdOpened event received");
    }

    void HandleAdClosing(object sender, EventArgs args)
    {
        print("HandleAdClosing event received");
    }

    public void HandleAdClosed(object sender, EventArgs args)
    {
        print("HandleAdClosed event received");
    }

    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        print("HandleAdLeftApplication event received");
    }

    #endregion

    #region Interstitial callback handlers

    /// <summary>
    /// Showing happens here and not at request time, because IsLoaded is only true after this
    /// event.
    /// </summary>
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        ShowInterstitial();
        print("HandleInterstitialLoaded event received.");
    }

    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleInterstitialFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        print("HandleInterstitialOpened event received");
    }

    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        print("HandleInterstitialClosing event received");
    }

    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        print("HandleInterstitialClosed event received");
    }

    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        print("HandleInterstitialLeftApplication event received");
    }

    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLoaded event received.");
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        print("HandleRewardBasedVideoFailedToLoad event received with message: "
                            + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoOpened event received");
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoStarted event received");
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoClosed event received");
    }

    /// <summary>
    /// The reward type and amount come from the ad service; here they are only printed.
    /// </summary>
    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        string type = args.Type;
        double amount = args.Amount;
        print("HandleRewardBasedVideoRewarded event received for "
                            + amount.ToString() + " " + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        print("HandleRewardBasedVideoLeftApplication event received");
    }
    #endregion
}
