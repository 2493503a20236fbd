namespace GoogleMobileAds.Api
{
	/// <summary>
	/// IInAppPurchaseHandler is implemented by classes interested in handling in-app
	/// purchases for their game directly.
	/// </summary>
	public interface IInAppPurchaseHandler
	{
		/// <summary>
		/// Triggered when an in-app purchase is complete. Most implementations 
		/// will fulfill this event by updating their database so that a game can 
		/// grant their user items purchased on the Play Store.
		/// </summary>
		void OnInAppPurchaseFinished(IInAppPurchaseResult result);

		/// <summary>
		/// Returns true for a valid purchase.
		/// </summary>
		bool IsValidPurchase(string sku);

		/// <summary>
		/// Gets the app's android public key.
		/// </summary>
		string AndroidPublicKey
		{
			// Only a getter is declared, so the key cannot be assigned through this interface.
			get;
		}
	}
}
