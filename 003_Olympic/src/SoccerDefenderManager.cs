/*
 * Places defender groups in front of each shot. Init picks the defender look. DefenderSetting
 * clears the previous group, moves the pattern anchor to the shot, and spawns one pooled defender
 * for each child of a randomly chosen pattern. Stop recycles all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class SoccerDefenderManager : MonoBehaviour
{
    public Transform defenderPosition;

    private List<SoccerDefender> defenderList = new List<SoccerDefender>();
    private int m_characterIndex = 0;

    public void Init()
    {
        IngameRankingSystem.Tournament tournament = SoccerGameSystem.Instance.RankingSystem.GetCurrentTournament();
        this.m_characterIndex = tournament.players[1].imageIndex;

        // An index above 7 is replaced by a random one from 0 to 7.
        if (m_characterIndex > 7)
        {
            m_characterIndex = Random.Range(0, 8);
        }
    }

    public void DefenderSetting(Transform _shotTransform)
    {
        if (!SoccerLevelManager.Instance.IsActiveDefender)
            return;

        Stop();

        defenderPosition.position = _shotTransform.position;
        defenderPosition.rotation = _shotTransform.rotation;

        List<Transform> list = new List<Transform>();
        int defenderMaxLevel = SoccerLevelManager.Instance.GetDefenderMaxLevel();
        // Patterns DefenderPattern_0 up to the max level are all eligible; for example, max level
        // 2 allows 0, 1 and 2. The choice is uniform over every matching child.
        for (int i = 0; i <= defenderMaxLevel; i++)
        {
            foreach (Transform defenderTr in defenderPosition)
            {
                if (defenderTr.name.Trim() == "DefenderPattern_" + i)
                {
                    list.Add(defenderTr);
                }
            }
        }

        if (list.Count == 0)
        {
            return;
        }

        int index = Random.Range(0, list.Count);
        foreach (Transform defenderTr in list[index])
        {
            if (defenderTr == null)
            {
                return;
            }

            GameObject go = IngameObjectPool.Get("Defender", null);
            SoccerDefender defender = go.GetComponent<SoccerDefender>();
            defender.Play(defenderTr.position, _shotTransform.rotation, m_characterIndex);
            defenderList.Add(defender);
        }
    }

    public void Reset()
    {
        foreach (SoccerDefender defender in defenderList)
        {
            defender.Reset();
        }
    }

    public void Stop()
    {
        foreach (SoccerDefender defender in defenderList)
        {
            defender.Stop();
        }

        defenderList.Clear();
        // Stop also clears the anchor's rotation, and DefenderSetting sets it again from the shot.
        defenderPosition.rotation = Quaternion.identity;
    }
}
