// 랭킹 탭
public enum ERankTab
{
    /// <summary>
    /// Values match ERankType one for one, so casts between the two keep their meaning; eCount is
    /// 4.
    /// </summary>
    eNone = -1,
    eFBFriend = 0,
    eGameFriend,
    eWorld,
    eNational,
    eCount,
}

// 랭킹 타입
public enum ERankType
{
    eNone = -1,
    eFBFriend = 0,
    eGameFriend,
    eWorld,
    eNational,
    eCount,
}

// 랭킹 종목 액션
public enum ERankingSportActionIndex
{
    eNone = -1,
    eIdle = 0,
    eLeftMove,
    eRightMove,
    eCount,
}

// 랭킹 종목 위치
public enum ERankingSportPosition
{
    eNone = -1,
    eLongLeft = 0,
    eShortLeft,
    eCenter,
    eRight,
    eCount,
}
