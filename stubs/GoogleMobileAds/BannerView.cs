// Stands in for GoogleMobileAds.Api.BannerView: a banner that loads on the next frame.
using System;
#pragma warning disable 67 // events the stand-in never raises

namespace GoogleMobileAds.Api;

public class BannerView
{
	public event EventHandler<EventArgs> OnAdLoaded, OnAdOpening, OnAdClosed, OnAdLeavingApplication;
	public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

	public BannerView(string adUnitId, AdSize adSize, AdPosition position) { }

	public void LoadAd(AdRequest request) => UnityEngine.Engine.Later(() => OnAdLoaded?.Invoke(this, EventArgs.Empty));
	public void Show() { }
	public void Hide() { }
}
