/*
 * A singleton supplies per-shot archery scores for a computer opponent. Init turns a 0..1 ability
 * into a mean score on the 0..10 scale and clears the counters. GetRandomScore draws a normal
 * sample around that mean, folds samples that fall outside 0..10 back inward, then clamps and
 * rounds them. Callers set ShotCount and TotalSocer, and Capacity reports their ratio to the best
 * possible total.
 */
using UnityEngine;

public class ArcheryAISystem : AISystem
{
    private static ArcheryAISystem m_instance;

    public static ArcheryAISystem Instance
    {
        get
        {
            if(m_instance == null)
                m_instance = new ArcheryAISystem();

            return m_instance;
        }
    }

    private const float ONE_SHOT_MAX_SOCER = 10;       //1번 쏘았을 때 최대 점수

    private int m_shotCount;
    private int m_totalSocer;

    public float Capacity
    {
        // Int total over shots times 10 is float division, e.g. 45 points over 5 shots gives 45 /
        // 50 = 0.9, then it is clamped to 0..1.
        get { return Mathf.Clamp01(m_totalSocer / (m_shotCount * ONE_SHOT_MAX_SOCER)); }
    }

    public int ShotCount
    {
        set { m_shotCount = value; }
        get { return m_shotCount; }
    }

    public int TotalSocer
    {
        set { m_totalSocer = value; }
        get { return m_totalSocer; }
    }

    public override void Init(float _aiCapacity)
    {
        // Capacity 0.7 becomes a mean score of 7, the centre that GetRandomScore samples around.
        m_aiCapacity = _aiCapacity * ONE_SHOT_MAX_SOCER;
        m_shotCount = 0;
        m_totalSocer = 0;
    }

    public int GetRandomScore()
    {
        float fScore = (float)GaussianRandom(m_aiCapacity, 1.5);
        // A negative sample is shifted up by the mean, e.g. mean 8 and sample -1 give 7; if that
        // is still negative, its absolute value plus the mean is used.
        if (fScore < 0)
        {
            float tmp = fScore + m_aiCapacity;
            if (tmp < 0)
                tmp = Mathf.Abs(fScore) + m_aiCapacity;
            fScore = tmp;
        }
        else if (fScore > ONE_SHOT_MAX_SOCER)
        {
            // An overshoot folds back around the mean, e.g. mean 8 and sample 12 give 2 + 8 = 10.
            fScore = (fScore - ONE_SHOT_MAX_SOCER) + m_aiCapacity;
        }


        return Mathf.RoundToInt(Mathf.Clamp(fScore, 0, ONE_SHOT_MAX_SOCER));
    }

    private double GaussianRandom(double _mean, double _deviation = 1.5)
    {
        float x = Random.value;
        float y = Random.value;
        // Box-Muller transform: two uniform values make one standard normal value z, which is then
        // scaled by the deviation and shifted by the mean.
        float z = Mathf.Sqrt(-2 * Mathf.Log(x)) * Mathf.Sin(2 * Mathf.PI * y);

        return _mean + _deviation * z;
    }
}
