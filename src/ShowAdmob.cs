/*
 * Wraps Google Mobile Ads in one scene-persistent object. Awake keeps the first instance and
 * destroys later copies. Start subscribes logging handlers to the library's shared rewarded-video
 * object and preloads an interstitial. ShowBigBanner shows that interstitial or requests a new
 * one. The interstitial handlers pause game time while it is open, restore time on close and then
 * preload the next one. All three ad types build their requests through createAdRequest.
 */
using System;
using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class ShowAdmob : MonoBehaviour
{
    BannerView bannerView;
    InterstitialAd interstitial;
    /// <summary>
    /// This holds the library's singleton RewardBasedVideoAd, assigned in Start.
    /// </summary>
    public RewardBasedVideoAd rewardBasedVideo;   

    string bannerUnitId;
    /// <summary>
    /// It is set from outside this class and used as the unit id for every interstitial.
    /// </summary>
    public string interUnitId;	
    private static ShowAdmob mInstance = null;
	public static ShowAdmob Instance {
		get {
			if (mInstance == null) {
                // This fallback covers callers that reach Instance before Awake has run.
                mInstance = GameObject.FindObjectOfType<ShowAdmob>();			
			}
			return mInstance;
		}
	}

    void Awake()
    {
        // Unity's bool conversion treats a destroyed instance as missing, so a replacement can
        // take over.
        if (mInstance && mInstance != this)
        {
            Destroy(gameObject);
            return;
        }

        mInstance = this;
        // The object persists across Application.LoadLevel, so popups in later scenes reach the
        // same ads.
        DontDestroyOnLoad(gameObject);                       
    }
    
    void Start()
    {       
        rewardBasedVideo = RewardBasedVideoAd.Instance;
        rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
        rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        rewardBasedVideo.OnAdStarted += HandleRewardBasedVideoStarted;
        rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;
        // The first interstitial is requested here, so ShowBigBanner depends on Start having run.
        RequestShowBigBanner();
      
    }

    void Update()
    {
      
    }

    /// <summary>
    /// Each call builds a new BannerView; the previous one is destroyed.
    /// </summary>
    public void RequestShowSmallBanner()
    {
        string theBannerUnitId = EncryptManager.getInstance().decode("Oz0ELDkXLTIZLTkMOzcIKyoNPDYFNioHLSYZID8cOzcIIS4RNw==");
        // The new banner is anchored at the top and sized by SmartBanner.
        if (bannerView != null) bannerView.Destroy();
        bannerView = new BannerView (theBannerUnitId, AdSize.SmartBanner, AdPosition.Top);
        // Called when an ad request has successfully loaded.
        bannerView.OnAdLoaded += HandleAdLoaded;
        // Called when an ad request failed to load.
        bannerView.OnAdFailedToLoad += HandleAdFailedToLoad;
        // Called when an ad is clicked.
        bannerView.OnAdOpening += HandleAdOpened;
        // Called when the user returned from the app after an ad click.
        bannerView.OnAdClosed += HandleAdClosed;
        // Called when the ad click caused the user to leave the application.
        bannerView.OnAdLeavingApplication += HandleAdLeftApplication;
        // Load a banner ad.
        bannerView.LoadAd (createAdRequest ());
    }

    public void RequestShowBigBanner()
    {
        // The replaced interstitial is destroyed, so that shown ones do not pile up.
        if (interstitial != null) interstitial.Destroy();
        interstitial = new InterstitialAd (interUnitId);
        // Called when an ad request has successfully loaded.
        interstitial.OnAdLoaded += HandleInterstitialLoaded;
        // Called when an ad request failed to load.
        interstitial.OnAdFailedToLoad += HandleInterstitialFailedToLoad;
        // Called when an ad is shown.
        interstitial.OnAdOpening += HandleInterstitialOpened;
        // Called when the ad is closed.
        interstitial.OnAdClosed += HandleInterstitialClosed;
        // Called when the ad click caused the user to leave the application.
        interstitial.OnAdLeavingApplication += HandleInterstitialLeftApplication;
        interstitial.LoadAd (createAdRequest ());
    }


    /// <summary>
    /// Builds the request used by banners, interstitials and rewarded video. It includes the
    /// simulator, one decoded device id as test devices, a keyword, targeting fields and a decoded
    /// extra key and value pair.
    /// </summary>
    private AdRequest createAdRequest()
    {
        return new AdRequest.Builder()
            .AddTestDevice(AdRequest.TestDeviceSimulator)
            .AddTestDevice(EncryptManager.getInstance().decode("QkJlWl92RERvUCoBMTcSL1tyQEBjXF10SkoWKygHNzU="))
            .AddKeyword(EncryptManager.getInstance().decode("FRI6DA=="))
            .SetGender(Gender.Male)
            .SetBirthday(new DateTime(1985, 1, 1))
            .TagForChildDirectedTreatment(false)
            .AddExtra(EncryptManager.getInstance().decode("ERw7BhkcEBQ="), EncryptManager.getInstance().decode("SzFkWS0F"))
            .Build();
    }

    public void RequestRewardBasedVideo()
    {
        // The ad unit id is passed with the request, because the shared rewarded object serves any
        // unit.
        string rewardBasedVideoAdUnitId = EncryptManager.getInstance().decode("Oz0ELDkXLTIZLTkMOzcIOy4UMyETNikCITYTNj0KNjYYNioHLSYZID8cOzcIIS4RNw==");
        // rewardBasedVideo is only assigned in Start, so this must be called after Start.
        this.rewardBasedVideo.LoadAd(this.createAdRequest(), rewardBasedVideoAdUnitId);
    }

    /// <summary>
    /// When the ad is not loaded yet, the call logs, shows nothing and starts a new request, so that
    /// a failed load is tried again for the next showing.
    /// </summary>
    public void ShowBigBanner()
    {
        if (interstitial.IsLoaded()) {
			interstitial.Show();
		} else {
			// It logs only and shows nothing.
			MonoBehaviour.print(EncryptManager.getInstance().decode("Ox0jDBkwBhojAAovUhokSQUsBlMlDAonC1MuDB9t"));
			RequestShowBigBanner();
        }
		
    }
    public void ShowSmallBanner()
    {
        // bannerView exists only after RequestShowSmallBanner.
        bannerView.Show ();
    }

    public void ShowRewardBasedVideo()
    {
		// Unlike ShowBigBanner, no new load is started here; RequestRewardBasedVideo has to be
		// called again.
		if (this.rewardBasedVideo.IsLoaded()) {
			this.rewardBasedVideo.Show();
		} else {
			MonoBehaviour.print(EncryptManager.getInstance().decode("IBYgCBknUhE2Gg4nUgU+DQ4sUhIzSQIwUh04HUsxFxIzEEs6Fwd5"));
		}
    }

    #region Banner callback handlers
    public void HandleAdLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmMxcbBgonFxd3DB0mHAd3Gw4gFxohDA9t"));
    }

    public void HandleAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        // It logs a decoded message with the SDK's failure reason appended.
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmNBI+BQ4nJhwFDAgmGwUyKA9jFwUyBx9jABY0DAI1Fxd3HgI3GlM6DBgwExQyU0s=") + args.Message);
    }
   
    public void HandleAdOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmMxcYGQ4tFxd3DB0mHAd3Gw4gFxohDA8="));
    }
    void HandleAdClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmMxcUBQQwGx0wSQ41Fx0jSRkmERY+Hw4n"));
    }
    public void HandleAdClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmMxcUBQQwFxd3DB0mHAd3Gw4gFxohDA8="));
    }
    public void HandleAdLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmMxcbDA03MwMnBQIgEwc+BgVjFwUyBx9jABY0DAI1Fxc="));
    }
    #endregion

    #region Interstitial callback handlers
    public void HandleInterstitialLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmOx0jDBkwBhojAAovPhw2DQ4nUhYhDAU3UgEyCg4qBBYzRw=="));
    }
    public void HandleInterstitialFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmOx0jDBkwBhojAAovNBI+BQ4nJhwbBgonUhYhDAU3UgEyCg4qBBYzSRwqBht3BA4wARIwDFFj") + args.Message);
    }
    public void HandleInterstitialOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmOx0jDBkwBhojAAovPQMyBw4nUhYhDAU3UgEyCg4qBBYz"));
        // A timeScale of 0 freezes scaled game time while the interstitial covers the screen.
        Time.timeScale = 0f;
    }
    void HandleInterstitialClosing(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmOx0jDBkwBhojAAovMR84GgItFVMyHw4tBlMlDAgmGwUyDQ=="));
    }
    public void HandleInterstitialClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmOx0jDBkwBhojAAovMR84Gg4nUhYhDAU3UgEyCg4qBBYz"));
        // Game time is restored, and the next interstitial is preloaded so a later ShowBigBanner
        // can show it at once.
        Time.timeScale = 1f;
        RequestShowBigBanner();
    }
    public void HandleInterstitialLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmOx0jDBkwBhojAAovPhYxHSozAh8+Cgo3Gxw5SQ41Fx0jSRkmERY+Hw4n"));
    }
    #endregion

    #region RewardBasedVideo callback handlers

    public void HandleRewardBasedVideoLoaded(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBicsExcyDUsmBBY5HUsxFxAyAB0mFl0="));
    }

    public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
    {
        MonoBehaviour.print(
            EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBi0iGx8yDT8sPhw2DUsmBBY5HUsxFxAyAB0mFlMgAB8rUh4yGhgiFRZtSQ==") + args.Message);
    }

    public void HandleRewardBasedVideoOpened(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBiQzFx0yDUsmBBY5HUsxFxAyAB0mFg=="));
    }

    public void HandleRewardBasedVideoStarted(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBjg3EwEjDA9jFwUyBx9jABY0DAI1Fxc="));
    }

    public void HandleRewardBasedVideoClosed(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBigvHQAyDUsmBBY5HUsxFxAyAB0mFg=="));
    }

    public void HandleRewardBasedVideoRewarded(object sender, Reward args)
    {
        // The reward's type and amount are read and logged, joined by a decoded separator.
        string type = args.Type;
        double amount = args.Amount;
        MonoBehaviour.print(
            EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBjkmBRIlDQ4nUhYhDAU3UgEyCg4qBBYzSQ0sAFM=") + amount.ToString() + EncryptManager.getInstance().decode("Ug==") + type);
    }

    public void HandleRewardBasedVideoLeftApplication(object sender, EventArgs args)
    {
        MonoBehaviour.print(EncryptManager.getInstance().decode("OhI5DQcmIBYgCBknMBIkDA8VGxcyBicmFAcWGRsvGxA2HQIsHFMyHw4tBlMlDAgmGwUyDQ=="));
    }
    #endregion
}
