namespace DaltaRio
{
    ///////////////////////////////
    // 컬렉션 타입 (0:캐릭터, 1:장비)
    ///////////////////////////////
    public enum eCollectionType
    {
        /// <summary>
        /// Char is 0 and Equip is 1, matching the header.
        /// </summary>
        Char,
        Equip,
    }
}
