namespace Olympic.Common
{
	/// <summary>
	/// None is 0, so a default-initialized field reads as no penalty.
	/// </summary>
	public enum ePenalty
	{
		None,			// 정상
		Block,			// 블록
		IllegalImage,	// 이미지 불량
	}

}
