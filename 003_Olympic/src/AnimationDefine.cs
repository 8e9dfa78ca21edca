// 애니메이션 방향
public enum EAnimationDirection
{
    eLeft,
    eRight,
    eCenter,
}

// 애니메이션 인덱스
public enum EAnimationIndex
{
    /// <summary>
    /// Values follow declaration order, from eIdleOn at 0 to eOnFromR at 8.
    /// </summary>
    eIdleOn,
    eIdleL,
    eIdleR,
    eMoveToL,
    eMoveToR,
    eOffToL,
    eOffToR,
    eOnFromL,
    eOnFromR,
}
