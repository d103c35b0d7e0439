using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobInterstitial : MonoBehaviour
{
	AdMobManager adMobManager;
	int gamesWithoutAds;
	int gamesWithoutAdsLimit = 3;

	// Use this for initialization
	void Start ()
	{
		// Destroy this game object
		Destroy(gameObject);
	}
	
	void OnDestroy()
	{
		// If we have played more than x amount of games without ads, show ad here
		if(gamesWithoutAds > gamesWithoutAdsLimit)
		{
			if(adMobManager)
			{
				adMobManager.ShowInterstitial();
			}
		}
	}
}
