/*
 * Simulates AI opponents for the clay game as a lazily created singleton. NextGame builds one hit
 * probability per opponent from the base capacity and the tournament stage. Each Hit call rolls
 * every opponent and queues a real-time hit moment 0.6 to 1.2 seconds ahead for each success.
 * IsFire(index) consumes one queued hit once its moment has passed. NextGame must run before Hit,
 * IsFire or SetShootOffHandicap, since it creates the list and queues they index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ClayAISystem : AISystem
{
    static ClayAISystem m_instance;

    static public ClayAISystem Instance
    {
        get
        {
            if(null == m_instance)
            {
                m_instance = new ClayAISystem();
            }

            return m_instance;
        }
    }

    public float Capacity
	{
		get
		{
			// The share of targets hit, clamped to 0..1; 3 of 12 gives 0.25.
			return Mathf.Clamp01((float)m_targetHitCount / (float)m_targetMaxCount);
		}
	}

	int m_targetMaxCount;
	public int TargetMaxCount
	{
		get
		{
			return m_targetMaxCount;
		}
		set
		{
			m_targetMaxCount = value;
		}
	}

	int m_targetHitCount;
	public int TargetHitCount
	{
		get
		{
			return m_targetHitCount;
		}
		set
		{
			m_targetHitCount = value;
		}
	}

	List<float> m_aiCapacityList = new List<float>();

	CommonDefine.TournamentType m_tournamentType;

	const float HIT_MIN_DELAY_TIME = 0.6f;
	const float HIT_MAX_DELAY_TIME = 1.2f;
	Queue<float>[] m_aiTargetHitTime;


	public override void Init(float _aiCapacity)
    {
        m_aiCapacity = _aiCapacity;
        SelectAILevel(ref m_aiCapacity);

		m_targetMaxCount = 0;
		m_targetHitCount = 0;
    }

    public void NextGame(CommonDefine.TournamentType _type)
    {
    	m_aiCapacityList.Clear();
    	
    	m_tournamentType = _type;

    	// With base 0.6 the gap to 1 is 0.4, so a final gets 0.8, a semifinal 0.8, 0.6 and 0.4,
    	// and a consolation final 0.6; any other stage adds no opponents.
    	float diffCapacity = 1.0f - m_aiCapacity;
    	switch(m_tournamentType)
    	{
    	case CommonDefine.TournamentType.ConsolationFinal :
    		m_aiCapacityList.Add(m_aiCapacity);
    		break;
    	case CommonDefine.TournamentType.Final :
    		m_aiCapacityList.Add(m_aiCapacity + diffCapacity * 0.5f);
    		break;
    	case CommonDefine.TournamentType.SemiFinal :
    		m_aiCapacityList.Add(m_aiCapacity + diffCapacity * 0.5f);
    		m_aiCapacityList.Add(m_aiCapacity);
    		m_aiCapacityList.Add(Mathf.Clamp01(m_aiCapacity - diffCapacity * 0.5f));
    		break;
    	}

    	m_aiTargetHitTime = new Queue<float>[m_aiCapacityList.Count];
    	for(int i = 0; i < m_aiCapacityList.Count; ++i)
    	{
    		m_aiTargetHitTime[i] = new Queue<float>();
    	}

    }

    public void SetShootOffHandicap()
    {
    	// The indices rely on the list NextGame built for the same stage: one entry, or three for
    	// a semifinal.
    	switch(m_tournamentType)
    	{
    	case CommonDefine.TournamentType.ConsolationFinal :
			// Values are probabilities from 0 to 1, so the handicap is given as a share of 0.05
			// to 0.15.
			m_aiCapacityList[0] = Mathf.Clamp01(m_aiCapacityList[0] - 0.10f);
    		break;
    	case CommonDefine.TournamentType.Final :
			m_aiCapacityList[0] = Mathf.Clamp01(m_aiCapacityList[0] - 0.05f);
    		break;
    	case CommonDefine.TournamentType.SemiFinal :
			m_aiCapacityList[0] = Mathf.Clamp01(m_aiCapacityList[0] - 0.05f);
			m_aiCapacityList[1] = Mathf.Clamp01(m_aiCapacityList[1] - 0.10f);
			m_aiCapacityList[2] = Mathf.Clamp01(m_aiCapacityList[2] - 0.15f);
    		break;
    	}
    }

    public void Hit()
    {
    	for(int playCount = 0; playCount < m_aiCapacityList.Count; ++playCount)
    	{
			// Random.value lies in 0..1, so an opponent with probability 0.8 scores on about 80%
			// of calls.
			if(m_aiCapacityList[playCount] > Random.value)
			{
				m_aiTargetHitTime[playCount].Enqueue(TimeHelper.realtimeSinceStartup + Random.Range(HIT_MIN_DELAY_TIME, HIT_MAX_DELAY_TIME));
			}
		}
    }

    public bool IsFire(int _index)
    {
		// Only the head of the queue is checked, so hits come out in the order Hit queued them.
		if(0 < m_aiTargetHitTime[_index].Count &&
			m_aiTargetHitTime[_index].Peek() <= TimeHelper.realtimeSinceStartup)
		{
			m_aiTargetHitTime[_index].Dequeue();
			return true;
		}

		return false;
    }
}
