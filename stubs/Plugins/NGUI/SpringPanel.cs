// Stand-in for NGUI (not the real library): SpringPanel, which springs a panel towards a target local
// position over time (unscaled by Time.timeScale), shifting its clip offset along, and calls onFinished on
// arrival.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();

    public Vector3 target = Vector3.zero;
    public float strength = 10f;
    public OnFinished onFinished;

    private UIPanel m_panel;

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null)
        {
            sp = go.AddComponent<SpringPanel>();
        }
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }

    void Update()
    {
        if (m_panel == null)
        {
            m_panel = GetComponent<UIPanel>();
        }

        Vector3 before = transform.localPosition;
        // Closes the gap by a share that grows with strength and time, frame-rate independent.
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Exp(-strength * Time.unscaledDeltaTime));
        bool arrived = (after - target).sqrMagnitude < 0.01f;
        if (arrived)
        {
            after = target;
        }

        transform.localPosition = after;
        if (m_panel != null)
        {
            Vector2 offset = m_panel.clipOffset;
            offset.x -= after.x - before.x;
            offset.y -= after.y - before.y;
            m_panel.clipOffset = offset;
        }

        if (arrived)
        {
            enabled = false;
            OnFinished callback = onFinished;
            onFinished = null;
            if (callback != null)
            {
                callback();
            }
        }
    }
}
