/// <summary>
/// Archery constants: the target's scoring rings and the round states of a match.
/// </summary>
public class ArcheryDefine
{
	/// <summary>
	/// A match is played in sets of three arrows; after five sets without a winner a one-arrow
	/// shoot-off decides.
	/// </summary>
	public enum RoundState
	{
		Round,
		ShootOff
	}

	/// <summary>
	/// Outer radius of each scoring ring in world units (metres), from the centre out: a 122 cm
	/// face with ten rings 6.1 cm wide. ArcheryTarget takes the first ring that holds the hit, so
	/// the radii must ascend.
	/// </summary>
	public static readonly float[] targetArea = { 0.061f, 0.122f, 0.183f, 0.244f, 0.305f, 0.366f, 0.427f, 0.488f, 0.549f, 0.61f };

	/// <summary>
	/// Points of a ring: 10 for the centre ring down to 1 for the outermost; 0 outside the face.
	/// </summary>
	public static int GetScore(int ring)
	{
		if (ring < 0 || ring >= targetArea.Length)
		{
			return 0;
		}

		return targetArea.Length - ring;
	}

	/// <summary>
	/// HUD label of the distance a set is shot from. Every set of a match is shot from the level's
	/// distance (bt_archery.xml has one TargetDistance per level), so the set index does not change
	/// it.
	/// </summary>
	public static string GetDistance(int setIndex)
	{
		int distance = (ArcheryLevelManager.Instance != null) ? ArcheryLevelManager.Instance.GetTargetDistance() : 0;
		return string.Format("{0}m", distance);
	}
}
