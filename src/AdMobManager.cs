using UnityEngine;
using GoogleMobileAds;
using GoogleMobileAds.Api;

public class AdMobManager : MonoBehaviour
{

	
	
	public string AndroidKey;
	public string iOSKey;
	private string bannerKey;

	void Start ()
	{
		// On platforms other than Android and iOS, bannerKey stays null when the banner is created
		// below.
		if (Application.platform == RuntimePlatform.Android) {
			bannerKey = AndroidKey;
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			bannerKey = iOSKey;
		}
		// Create a smart banner at the top of the screen.
		BannerView bannerView = new BannerView (bannerKey, AdSize.SmartBanner, AdPosition.Top);
		
		// Create an empty ad request.
		AdRequest request = new AdRequest.Builder ().Build ();
		// Load the banner with the request.
		bannerView.LoadAd (request);
	}
	
	void Update ()
	{
	
	}

}
