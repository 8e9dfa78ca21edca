namespace Olympic.Common
{
	/// <summary>
	/// Numbering starts at 1, leaving 0 free to mean no profile field was set.
	/// </summary>
	public enum eProfile
	{
		Country = 1,	// 중복 없는 고유번호
		Nickname,		// 닉네임
		Image,			// 프로필 이미지
	}
}
