// Stands in for GoogleMobileAds.Api.RewardBasedVideoAd: a rewarded video that the host plays out.
using System;
#pragma warning disable 67 // events the stand-in never raises

namespace GoogleMobileAds.Api;

public class RewardBasedVideoAd
{
	public static RewardBasedVideoAd Instance { get; private set; } = new RewardBasedVideoAd();

	public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
	public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
	public event EventHandler<Reward> OnAdRewarded;

	private bool _loaded;

	// Stand-in: an ad is open, waiting for Finish.
	public bool IsShowing { get; private set; }

	public bool IsLoaded() => _loaded;

	// Loaded on the next frame.
	public void LoadAd(AdRequest request, string adUnitId) => UnityEngine.Engine.Later(() =>
	{
		_loaded = true;
		OnAdLoaded?.Invoke(this, EventArgs.Empty);
	});

	public void Show()
	{
		if (!_loaded || IsShowing) return;
		IsShowing = true;
		OnAdOpening?.Invoke(this, EventArgs.Empty);
	}

	// Stand-in: the viewer closes the open ad, having watched it to the end or not.
	public void Finish(bool watched)
	{
		if (!IsShowing) return;
		IsShowing = _loaded = false;
		if (watched) OnAdRewarded?.Invoke(this, new Reward { Type = "coins", Amount = 1 });
		OnAdClosed?.Invoke(this, EventArgs.Empty);
	}

	internal static void ResetState() => Instance = new RewardBasedVideoAd();
}
