using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// This interface only describes the core behavior that any platform
	/// specific implementation of interstitial ads must implement.
	/// </summary>
	internal interface IGoogleMobileAdsInterstitialClient
	{
		/// <summary>
		/// Creates an interstitial ad.
		/// </summary>
		void CreateInterstitialAd(string adUnitId);

		/// <summary>
		/// Loads an ad.
		/// </summary>
		void LoadAd(AdRequest request);

		/// <summary>
		/// Determines if the interstitial ad has loaded.
		/// </summary>
		bool IsLoaded();

		/// <summary>
		/// Shows the interstitial ad.
		/// </summary>
		void ShowInterstitial();

		/// <summary>
		/// Destroys the interstitial ad.
		/// </summary>
		void DestroyInterstitial();

		/// <summary>
		/// Sets up the listener for in-app purchase events.
		/// </summary>
		void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
	}
}
