// Stand-in for the Google Mobile Ads plug-in's API (GoogleMobileAds.Api): there is no ad service here,
// so a request loads a blank ad at once, and creating, showing and hiding ads is printed.
using System;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize();
	}

	public class AdRequest
	{
		public class Builder
		{
			public Builder AddTestDevice(string deviceId) => this;
			public Builder AddKeyword(string keyword) => this;
			public AdRequest Build() => new AdRequest();
		}
	}

	public class AdFailedToLoadEventArgs : EventArgs { }

	public class BannerView
	{
		public BannerView(string adUnitId, AdSize adSize, AdPosition position) => Engine.Print("Ads: banner " + adUnitId + " at the " + position);

		public void LoadAd(AdRequest request) => Engine.Print("Ads: banner loaded a blank ad");
		public void Show() => Engine.Print("Ads: banner shown");
		public void Hide() => Engine.Print("Ads: banner hidden");
	}

	public class InterstitialAd
	{
		bool loaded;

		public event EventHandler<EventArgs> AdLoaded, AdClosed;
		public event EventHandler<AdFailedToLoadEventArgs> AdFailedToLoad;

		public InterstitialAd(string adUnitId) => Engine.Print("Ads: interstitial " + adUnitId);

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Engine.Print("Ads: interstitial loaded a blank ad");
			AdLoaded?.Invoke(this, EventArgs.Empty);
		}

		public bool IsLoaded() => loaded;

		// The blank ad closes as soon as it is shown.
		public void Show()
		{
			Engine.Print("Ads: interstitial shown");
			AdClosed?.Invoke(this, EventArgs.Empty);
		}

		public void Destroy() => loaded = false;
	}
}
