namespace Olympic.Common
{
	/// <summary>
	/// Guest is 0, so a default-initialized value means a guest account.
	/// </summary>
	public enum eSocial
	{
		Guest,
		Facebook,
		LINE,
	}
}
