/// <summary>
/// Collects the enums and tuning constants shared by the Clay classes, and derives the screen-pixel
/// shot radius that ClayFire.CollisionTarget compares touch distances against.
/// </summary>
public class ClayDefine
{
	public enum DeadDecision
	{
		None = -1,

		Perfect,
		Great,
		Good,
		Bad,
		Miss,

		Count,
	};

    public enum TargetTrajectory
    {
        None = -1,

        LeftDown,
        RightDown,
        LeftCenter,
        RightCenter,
        LeftUp,
        RightUp,

        count
    };

	public enum TableType
	{
		Pattern = 1,
		PatternDelayTime,
		TargetCount,
		TargetSpeed,
		TargetKind,
		GuideTiming,
	};

	public enum TargetType
	{
		ClayPigeon = 0,

		type_count,
	};

    public static readonly int[,] trajectoryRange = new int[3, 2] {
        {20, 40},		// 20	40
        {18, 22},		// 18	22
        {0, 0}			// 0	0
    };

    public const float NextLevelTime = 1.0f;
    public const float shotCheckDistance = 90.0f;
    public const int TargetComboNextColor = 5;
    public const int MaxRoundNumber = 8;

    /// <summary>
    /// Half the screen's dpi when Unity reports one, for example 160 px at 320 dpi. When dpi is 0,
    /// the base 90 is scaled by screen height over 800, for example 180 px on a 1600-pixel-high
    /// screen.
    /// </summary>
    public static float ShotCheckDistance
    {
        get
        {
            float dpi = UnityEngine.Screen.dpi;
            if (dpi == 0)
                return shotCheckDistance * (UnityEngine.Screen.height / 800f);
            else
                return dpi / 2.0f;
        }
    }
}
