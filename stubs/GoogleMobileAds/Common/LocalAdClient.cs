// A stand-in for Google's Mobile Ads service: nothing goes on the network. A banner loaded and
// an interstitial shown each write a line to the console; no in-app purchase ever completes.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	internal class LocalAdClient : IGoogleMobileAdsBannerClient, IGoogleMobileAdsInterstitialClient
	{
		private string adUnitId;
		private string banner;
		private bool loaded;

		public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			this.adUnitId = adUnitId;
			banner = adSize.Width + "x" + adSize.Height + " at " + position;
		}

		void IGoogleMobileAdsBannerClient.LoadAd(AdRequest request)
		{
			Console.WriteLine("Banner " + banner + " loaded: " + adUnitId);
		}

		/// <summary>
		/// Empty here; the plugin's real client shows, hides and removes the banner on screen.
		/// </summary>
		public void ShowBannerView()
		{
		}

		public void HideBannerView()
		{
		}

		public void DestroyBannerView()
		{
		}

		public void CreateInterstitialAd(string adUnitId)
		{
			this.adUnitId = adUnitId;
		}

		void IGoogleMobileAdsInterstitialClient.LoadAd(AdRequest request)
		{
			loaded = true;
		}

		public bool IsLoaded()
		{
			return loaded;
		}

		public void ShowInterstitial()
		{
			if (!loaded)
				return;
			loaded = false;
			Console.WriteLine("Interstitial shown: " + adUnitId);
		}

		public void DestroyInterstitial()
		{
			loaded = false;
		}

		// As a billing stand-in it answers unpaid: the listener is never told of a purchase.
		public void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey)
		{
		}
	}
}
