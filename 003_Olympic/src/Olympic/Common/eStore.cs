namespace Olympic.Common
{
	/// <summary>
	/// Count equals the number of members before it, including None, so it is 3 and fits as a loop
	/// bound or array size.
	/// </summary>
	public enum eStore
	{
		None,
		IOS,
		Android,
		Count,
		GooglePlay,     // the Google Play build, which has no SelleDor
		IGAWORKS,       // the store the stamina shop rows are listed under
	}
}
