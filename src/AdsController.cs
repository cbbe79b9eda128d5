/*
 * Loads and shows Google Mobile Ads content from one singleton that survives scene loads. There is
 * one reward video, shared by the resurrect and double-coin offers, and a smart banner at the
 * bottom of the screen. Start must run before any other call, because it creates both ad objects
 * and wires their callbacks. Loading flags block duplicate requests until a loaded or failed
 * callback clears them. On close, the reward callback's flag and LastAdType together decide what
 * GameController does.
 */
using GoogleMobileAds.Api;
using UnityEngine;

public class AdsController : MonoBehaviour {
	public static AdsController Instance;

	/// <summary>
	/// Set by the Show methods and read only when the video closes, to route the result.
	/// </summary>
	public AdType LastAdType;
	/// <summary>
	/// _watchedAd is cleared when a video opens and set by the reward callback, so on close it
	/// tells whether the reward was earned.
	/// </summary>
	private bool _loadingReward, _watchedAd;
	public bool Testing;

	private RewardBasedVideoAd _rewardBasedVideo;
	private BannerView _bannerView;
	public bool LoadedBanner;
	private bool _loadingBannerAd;

	public bool ReadyToPlay
	{
		get { return _rewardBasedVideo.IsLoaded(); }
	}
	public string AppId
	{
		get { return "ca-app-pub-XXXXXXXXXXXXXXXX~XXXXXXXXXX"; }
	}
	public string RessurectAdId
	{
		get { return "ca-app-pub-XXXXXXXXXXXXXXXX/XXXXXXXXXX"; }
	}
	public string TestRewardAdId
	{
		get { return "ca-app-pub-3940256099942544/5224354917"; }
	}
	public string BannerAdId
	{
		get { return "ca-app-pub-XXXXXXXXXXXXXXXX/YYYYYYYYYY"; }
	}
	public string TestBannerAdId
	{
		get { return "ca-app-pub-3940256099942544/6300978111"; }
	}
	public void Awake()
	{
		if (Instance == null)
		{
			Instance = this;
			// Forces production ad units for the kept instance, overriding any inspector value,
			// since Start and RequestRewardBasedVideo read Testing after Awake.
			Testing = false;
			DontDestroyOnLoad(gameObject);
		}
		else
		{
			// Any later copy destroys itself, so Instance stays the first one.
			Destroy(gameObject);
		}
	}

	public void Start()
	{
		MobileAds.Initialize(AppId);

		this._rewardBasedVideo = RewardBasedVideoAd.Instance;
		RequestRewardBasedVideo();
		this._rewardBasedVideo.OnAdLoaded += HandleRewardBasedVideoLoaded;
		this._rewardBasedVideo.OnAdFailedToLoad += HandleRewardBasedVideoFailedToLoad;
        this._rewardBasedVideo.OnAdOpening += HandleRewardBasedVideoOpened;
        this._rewardBasedVideo.OnAdRewarded += HandleRewardBasedVideoRewarded;
        this._rewardBasedVideo.OnAdClosed += HandleRewardBasedVideoClosed;
        this._rewardBasedVideo.OnAdLeavingApplication += HandleRewardBasedVideoLeftApplication;

		var bannerAdId = Testing ? TestBannerAdId : BannerAdId;
		this._bannerView = new BannerView(bannerAdId, AdSize.SmartBanner, AdPosition.Bottom);
		this._bannerView.OnAdLoaded += HandleOnAdLoaded;
		this._bannerView.OnAdFailedToLoad += HandleOnAdFailedToLoad;
        this._bannerView.OnAdOpening += HandleOnAdOpened;
        this._bannerView.OnAdClosed += HandleOnAdClosed;
        this._bannerView.OnAdLeavingApplication += HandleOnAdLeavingApplication;

		Debug.Log("Testing = " + (Testing ? "True" : "False"));
	}

	public void LoadNewVideoAd()
	{
		// Skips the request while one is in flight or a video is already loaded, so repeated calls
		// cost nothing.
		if (_loadingReward || ReadyToPlay)
			return;

		RequestRewardBasedVideo();
	}

	private void RequestRewardBasedVideo()
	{
		var adUnitId = Testing ? TestRewardAdId : RessurectAdId;

		var request = new AdRequest.Builder().Build();
		this._rewardBasedVideo.LoadAd(request, adUnitId);
		// Stays true until HandleRewardBasedVideoLoaded or HandleRewardBasedVideoFailedToLoad
		// runs.
		_loadingReward = true;
	}

	public void RequestBanner()
	{
		var request = new AdRequest.Builder().Build();
		this._bannerView.LoadAd(request);
		// Show is called right after LoadAd, without waiting for HandleOnAdLoaded.
		this._bannerView.Show();
		_loadingBannerAd = true;
	}

	public void ShowBanner()
	{
		// Three cases: a request in flight does nothing, a loaded banner is shown again, and
		// otherwise (never loaded or last load failed) a new request is made.
		if (_loadingBannerAd)
			return;

		if (LoadedBanner)
			this._bannerView.Show();
		else
			RequestBanner();
	}
	public void HandleRewardBasedVideoLoaded(object sender, System.EventArgs args)
	{
		print("ADS - HandleRewardBasedVideoLoaded event received");
		_loadingReward = false;
	}
	public void HandleRewardBasedVideoFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		print("ADS - HandleRewardBasedVideoFailedToLoad event received with message: " + args.Message);
		_loadingReward = false;
	}

	public void HandleRewardBasedVideoOpened(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("ADS - HandleRewardBasedVideoOpened event received");

        SoundController.StartedAd();
		
		_watchedAd = false;
	}

	public void HandleRewardBasedVideoClosed(object sender, System.EventArgs args)
	{
		Debug.Log("ADS - HandleRewardBasedVideoClosed event received");

		// Starts loading the next video at once, so ReadyToPlay can become true again for the next
		// offer.
		RequestRewardBasedVideo();

        SoundController.FinishedAd();

		// Unrewarded close: a resurrect offer goes to CheckShowResult, and a double-coin offer
		// does nothing.
		if (!_watchedAd)
		{
			switch (LastAdType)
			{
				case AdType.Ressurect:
					GameController.Instance.CheckShowResult();
					break;
				case AdType.DoubleCoin:
					break;
			}
			return;
		}

		// Rewarded close: resurrect calls GameOver, and double-coin calls SuccessDoubleCoins.
		switch (LastAdType)
		{
			case AdType.Ressurect:
				GameController.Instance.GameOver();
				break;
			case AdType.DoubleCoin:
				GameController.Instance.SuccessDoubleCoins();
				break;
		}
	}

	public void HandleRewardBasedVideoRewarded(object sender, Reward args)
	{
		string type = args.Type;
		double amount = args.Amount;
		MonoBehaviour.print("ADS - HandleRewardBasedVideoRewarded event received for " + amount + " " + type);

		_watchedAd = true;
	}

	public void HandleRewardBasedVideoLeftApplication(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("ADS - HandleRewardBasedVideoLeftApplication event received");
	}

	public void ShowRessurectAd()
	{
		// Does nothing, with no signal, when no video is loaded.
		if (ReadyToPlay)
		{
			this._rewardBasedVideo.Show();
			LastAdType = AdType.Ressurect;
		}
	}

	public void ShowDoubleAd()
	{
		if (ReadyToPlay)
		{
			this._rewardBasedVideo.Show();
			LastAdType = AdType.DoubleCoin;
		}
	}

	public void HandleOnAdLoaded(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdLoaded event received");
		_loadingBannerAd = false;
		LoadedBanner = true;
	}
	public void HandleOnAdFailedToLoad(object sender, AdFailedToLoadEventArgs args)
	{
		MonoBehaviour.print("HandleFailedToReceiveAd event received with message: " + args.Message);
		_loadingBannerAd = false;
		// Clearing LoadedBanner makes the next ShowBanner call retry through RequestBanner.
		LoadedBanner = false;
	}

	public void HandleOnAdOpened(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdOpened event received");
	}

	public void HandleOnAdClosed(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdClosed event received");
	}

	public void HandleOnAdLeavingApplication(object sender, System.EventArgs args)
	{
		MonoBehaviour.print("HandleAdLeavingApplication event received");
	}

	public void HideBanner()
	{
		_bannerView.Hide();
	}
}
