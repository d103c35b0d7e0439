using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{
	static string bannerAdID = "unused";
	static BannerView bannerView;

	static string interstitialAdID = "unused";
	static InterstitialAd interstitial;
	static bool canDisplayInterstitial = false;

	// Use this for initialization
	void Start ()
	{
		// Destroy this game object
		Destroy(gameObject);
	}

	void InitBanner()
	{
		if(bannerView != null)
		{
			return;
		}
		
		// Create a smart banner at the bottom of the screen.
		bannerView = new BannerView(bannerAdID, AdSize.SmartBanner, AdPosition.Bottom);
	}

	public void ShowBanner()
	{
		if(bannerView == null)
		{
			InitBanner();
		}
		
		// Create an ad request.
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("TEST_DEVICE_ID_1")
				.AddTestDevice("TEST_DEVICE_ID_2")
				.AddKeyword("game")
				.Build();

		// Load the banner with the request.
		bannerView.LoadAd(request);
		
		// Show the banner ad
		bannerView.Show();
	}

	public void HideBanner()
	{
		// Hide the banner ad from the screen
		if(bannerView != null)
		{
			bannerView.Hide();
		}
	}

	// Interstitial
	void InitInterstitial()
	{
		if(interstitial != null)
		{
			return;
		}

		interstitial = new InterstitialAd(interstitialAdID);

		// Called when an ad request has successfully loaded.
		interstitial.AdLoaded += OnInterstitialLoaded;

		// Called when the ad is closed.
		interstitial.AdClosed += OnInterstitialClosed;

		// Called when we have failed to request an ad
		interstitial.AdFailedToLoad += OnInterstitialFailedToLoad;
	}

	// Call this to load the interstitial
	public void LoadInterstitial()
	{
		if(interstitial == null)
		{
			InitInterstitial();
		}

		// Create an ad request
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("TEST_DEVICE_ID_1")
				.AddTestDevice("TEST_DEVICE_ID_2")
				.AddKeyword("game")
				.Build();

		// Load the interstitial with the request.
		interstitial.LoadAd(request);
	}

	// Call this to display the interstitial ad
	public void ShowInterstitial()
	{
		if(interstitial == null)
		{
			InitInterstitial();
		}

		if(interstitial.IsLoaded() && canDisplayInterstitial)
		{
			interstitial.Show ();
			PlayerPrefs.SetInt ("gamesWithoutAds", 0);
			PlayerPrefs.Save();
		}
	}

	// Called when the ad has been loaded and is ready to be shown
	void OnInterstitialLoaded(System.Object sender, System.EventArgs args)
	{
		canDisplayInterstitial = true;
	}
	
	// Called when the ad is closed.
	void OnInterstitialClosed(System.Object sender, System.EventArgs args)
	{
        // Dispose ad
		interstitial.Destroy();
        interstitial = null;

        // Mark as can't display
		canDisplayInterstitial = false;
	}

	// Called when an ad request failed to load.
	void OnInterstitialFailedToLoad(System.Object sender, AdFailedToLoadEventArgs args)
	{
		interstitial.Destroy();
        interstitial = null;

        // Mark as can't display
		canDisplayInterstitial = false;
	}
}
