namespace DaltaRio
{
    ///////////////////////////////
    // 45. 판매용병 종류
    ///////////////////////////////
    public enum eMercenaryType
    {
        // 최초정보 전달용
        Friend,
        /// <summary>
        /// Pinned to 2 while Friend is 0, so 1 has no name.
        /// </summary>
        Special = 2,
    }
}
