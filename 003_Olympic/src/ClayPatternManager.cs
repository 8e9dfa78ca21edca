using UnityEngine;

/// <summary>
/// Chooses the launch trajectory of each pigeon: one of the TargetTrajectory patterns, which the
/// shooter holds as its children Trajectory0 to Trajectory5.
/// </summary>
public class ClayPatternManager : MonoBehaviour
{
    /// <summary>
    /// A random pattern index from LeftDown (0) to RightUp (5).
    /// </summary>
    public int GetPattern()
    {
        return Random.Range(0, (int)ClayDefine.TargetTrajectory.count);
    }
}
