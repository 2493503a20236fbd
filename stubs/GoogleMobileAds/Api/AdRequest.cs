// A stand-in for Google's Mobile Ads plugin: a request for an ad, with no targeting.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		public class Builder
		{
			public AdRequest Build()
			{
				return new AdRequest();
			}
		}
	}
}
