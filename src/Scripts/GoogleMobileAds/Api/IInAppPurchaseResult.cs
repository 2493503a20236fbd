namespace GoogleMobileAds.Api
{
	/// <summary>
	/// IPurchaseResult encapsulates the notion of a purchase as defined by the
	/// IInAppPurchaseHandler. Essentially an interface provides a way for you to
	/// have your game notify the developer that an in-app purchase is complete.
	/// </summary>
	public interface IInAppPurchaseResult
	{
		void FinishPurchase();
		/// <summary>
		/// Read-only here; no setter is declared.
		/// </summary>
		string ProductId
		{
			get;
		}
	}
}
