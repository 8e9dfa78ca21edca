namespace DaltaRio
{
    public enum ePassiveBuffType
    {
        /// <summary>
        /// Numbered from 1, so 0 names no buff type.
        /// </summary>
        TimeRatioIncrement = 1,
        StartScore = 2,
		ItemBoxRatioIncrement = 3, //아이템 뽑기 비율
    }
}
