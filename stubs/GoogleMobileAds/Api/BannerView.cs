// A stand-in for Google's Mobile Ads plugin: a banner, handed to the stand-in ad client.
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
	public class BannerView
	{
		private IGoogleMobileAdsBannerClient client = new LocalAdClient();

		public BannerView(string adUnitId, AdSize adSize, AdPosition position)
		{
			client.CreateBannerView(adUnitId, adSize, position);
		}

		public void LoadAd(AdRequest request)
		{
			client.LoadAd(request);
		}
	}
}
