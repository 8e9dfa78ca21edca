/*
 * Launches one clay pigeon for each reload request. Awake gathers one ClayTargetTrajectory per
 * child. PlayTargetReload starts a coroutine that waits briefly and asks the pattern manager which
 * trajectory to use. It then samples that trajectory's three points, takes a target from the
 * object pool, starts it, and reports the shot to the round manager.
 */
using UnityEngine;
using System.Collections;

public class ClayTargetShooter : MonoBehaviour {
    public class ShootInformation {
        public ClayDefine.TargetType type;
        public float targetDelayTime;
        public int patternIndex;

        public bool isFinish;
    }

    private ClayTargetTrajectory[] m_trajectory;

    private ClayDefine.TargetType m_lastFeverType;

    private void Awake()
    {
        m_trajectory = new ClayTargetTrajectory[transform.childCount];
        for (int i = 0; i < transform.childCount; ++i)
        {
            // Children must be named Trajectory0 to TrajectoryN-1 with no gaps, and GetPattern
            // must return an index below the child count.
            m_trajectory[i] = transform.FindChild("Trajectory" + i).GetComponent<ClayTargetTrajectory>();
        }
    }
    
    public void PlayTargetReload()
    {
        StartCoroutine("CoTargetReload");
    }

    private IEnumerator CoTargetReload()
    {
        yield return new WaitForSeconds(0.3f); // pigeon이 발사되기 전 딜레이 시간

        float targetDelayTime = ClayLevelManager.Instance.GetPigeonLifeTime();
        int trajectory = ClayMaingame.Instance.clayPatternManager.GetPattern();

        Vector3 begin, center, end;
        // Each pair of trajectories shares one height-range row: trajectories 2 and 3 both give
        // (int)(x * 0.5) = 1.
        m_trajectory[trajectory].GetOneTrajectoryPoint(out begin, out center, out end, (int)(trajectory * .5f));

        GameObject targetObject = IngameObjectPool.Get(System.Convert.ToString(ClayDefine.TargetType.ClayPigeon), null, true);
        ClayTarget target = targetObject.GetComponent<ClayTarget>();
        target.Play(begin, center, end, trajectory);
        // The target's delay is the level's pigeon lifetime scaled by this lane's speed factor.
        target.DelayTime = targetDelayTime * m_trajectory[trajectory].tragetSpeedRivision;

        ClayMaingame.Instance.clayRoundManager.SuccessedFirePigon();

        yield return null;
    }
    
    
}
