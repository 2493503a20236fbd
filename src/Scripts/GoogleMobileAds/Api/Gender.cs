namespace GoogleMobileAds.Api
{
	/// <summary>
	/// An enum representing the gender of user.
	/// </summary>
	public enum Gender
	{
		/// <summary>
		/// Unknown is first, so it is the default Gender value.
		/// </summary>
		Unknown, 
		Male, 
		Female
	}
}
