using UnityEngine;
using GoogleMobileAds.Api;

public class AdMobBanner : MonoBehaviour
{
	AdMobManager adMobManager;
	public GUISkin menuSkin;

	// Use this for initialization
	void Start ()
	{
		// Destroy this game object
		Destroy(gameObject);
	}

	void OnDestroy()
	{
		// Hide the banner ad from the screen
		if(adMobManager)
		{
			adMobManager.HideBanner();
		}
	}
	
	void OnGUI()
	{
		GUI.skin = menuSkin;

		if(GUI.Button(new Rect(0, Screen.height* 0.87f, Screen.width, Screen.height* 0.13f), "Get full version and get rid of the ads!", "adsBtn"))
		{
		}
	}
}
