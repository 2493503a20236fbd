using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// This interface registers a callback for in-app purchase events.
	/// </summary>
	internal interface IInAppPurchaseListener
	{
		/// <summary>
		/// Creates an event in correspondence with the IInAppPurchaseResult.
		/// </summary>
		void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// Dispatches an event for a valid purchase.
		/// </summary>
		bool FireIsValidPurchase(string sku);
	}
}
