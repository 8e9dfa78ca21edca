/*
 * Keeps an AI strength value set by Init and lets subclasses randomly push a value up or down by
 * 20% of itself.
 */
using UnityEngine;

public class AISystem
{
    protected          float m_aiCapacity;
    
    const float HARD = 0.1f;
    const float EASE = 0.25f;
    const float ADD_CAPACITY = 0.2f;

    const float LIMIT_MAX = 0.9f;
    const float LIMIT_MIN = 0.1f;

    public virtual void Init(float _aiCapacity)
    {
        m_aiCapacity = _aiCapacity;
    }

    /// <summary>
    /// Random.value below 0.1 raises the value, from 0.1 up to 0.25 lowers it, and otherwise leaves
    /// it unchanged. A result outside the limits is dropped rather than clamped: 0.8 would rise to
    /// 0.96, which is not below 0.9, so it stays 0.8.
    /// </summary>
    protected void SelectAILevel(ref float _aiCapacity)
    {
        float rate = Random.value;
        float tempCapacity = _aiCapacity;
        if (rate < HARD)
        {
            tempCapacity += _aiCapacity * ADD_CAPACITY;

            if (tempCapacity < LIMIT_MAX)
            {
                _aiCapacity = tempCapacity;
            }
        }
        else if (rate < EASE)
        {
            tempCapacity -= _aiCapacity * ADD_CAPACITY;

            if (tempCapacity > LIMIT_MIN)
            {
                _aiCapacity = tempCapacity;
            }
        }
    }
}
