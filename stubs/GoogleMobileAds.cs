// Stand-in for the Google Mobile Ads plug-in: the banner talks to a platform client that only
// prints what it would show.
using GoogleMobileAds.Common;
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class AdSize
	{
		public static readonly AdSize SmartBanner = new AdSize ("SmartBanner");
		readonly string name;

		AdSize (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build ()
			{
				return new AdRequest ();
			}
		}
	}

	public class BannerView
	{
		readonly IGoogleMobileAdsBannerClient client = new BannerClient ();

		public BannerView (string adUnitId, AdSize adSize, AdPosition position)
		{
			client.CreateBannerView (adUnitId, adSize, position);
		}

		public void LoadAd (AdRequest request)
		{
			// This stub prints at once and raises no loaded or failed event, unlike the plug-in,
			// which fetches the ad and reports how it went.
			client.LoadAd (request);
		}
	}
}

namespace GoogleMobileAds.Common
{
	class BannerClient : IGoogleMobileAdsBannerClient
	{
		public void CreateBannerView (string adUnitId, GoogleMobileAds.Api.AdSize adSize, GoogleMobileAds.Api.AdPosition position)
		{
			Engine.Print ("banner " + adSize + " created at " + position + " for ad unit '" + adUnitId + "'");
		}

		public void LoadAd (GoogleMobileAds.Api.AdRequest request)
		{
			Engine.Print ("banner ad loaded");
		}

		public void ShowBannerView ()
		{
			Engine.Print ("banner shown");
		}

		public void HideBannerView ()
		{
			Engine.Print ("banner hidden");
		}

		public void DestroyBannerView ()
		{
			Engine.Print ("banner destroyed");
		}
	}
}
