// Scales its object by the distance from a centre point, e.g. the portrait slots of a scrolling
// list: full size at the centre, minScale from range on. Distance is what the list reads to find
// the slot nearest the centre.

using UnityEngine;

public class ScaleObjectFromDistance : MonoBehaviour
{
    public Transform center;
    public float range = 1.0f;
    public float minScale = 0.5f;

    private Vector3 m_baseScale = Vector3.one;
    private float m_distance = float.MaxValue;

    public float Distance
    {
        get { return m_distance; }
    }

    void Awake()
    {
        m_baseScale = transform.localScale;
    }

    void LateUpdate()
    {
        if (center == null)
        {
            return;
        }

        m_distance = Vector3.Distance(transform.position, center.position);

        float t = range > 0.0f ? Mathf.Clamp01(m_distance / range) : 0.0f;
        transform.localScale = m_baseScale * Mathf.Lerp(1.0f, minScale, t);
    }
}
