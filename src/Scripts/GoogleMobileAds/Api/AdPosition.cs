namespace GoogleMobileAds.Api{

	/// <summary>
	/// Denotes valid ad positions for banners.
	/// </summary>
	public enum AdPosition
	{
		/// <summary>
		/// GameMaster creates its banner at Top.
		/// </summary>
		Top,
		Bottom,
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight,
	};
}
