/// <summary>
/// Constants for the basketball mode: one point per goal, four rounds, end-game timings, a
/// four-entry next-ball delay table, table columns and the three goal kinds.
/// </summary>
public class BasketBallDefine
{
	const int _score_enc = 97;
	const int _score_normal = 96;
	
	public static int Score { get { return 1; } }
	
	public const int round_max_count = 4;
	
	public const float endgame_max_time = 5f;
	public const float endgame_time = 15f;
	
	public static float[] nextBallDelayTime = { 0.5f, 0.5f, 0.5f, 0f };
	
	public enum TableType
	{
		MoveType = 1,
		MoveSpeed,
		LifeTime
	}
	
	public enum GoalType
	{
		Normal,
		Clean,
		Backboard
	}
}
