using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
	/// <summary>
	/// This interface provides callbacks for ad events. These callbacks should
	/// dispatch events in the main thread of a Unity game.
	/// </summary>
	internal interface IAdListener
	{
		void FireAdLoaded();

		/// <summary>
		/// The failure reason arrives only as a message string, with no error code.
		/// </summary>
		void FireAdFailedToLoad(string message);

		void FireAdOpened();

		void FireAdClosing();

		void FireAdClosed();

		void FireAdLeftApplication();
	}
}
