// Stand-in for NGUI (not the real library): UIScrollView, which scrolls the content of the clipped panel on
// its object. Scrolling moves the object and shifts the panel's clip offset the opposite way, so the view
// stays put while the content moves. SetDragAmount places the view within the bounds of the child
// widgets: 0 is the left/top end, 1 the right/bottom end.
using UnityEngine;

[RequireComponent(typeof(UIPanel))]
public class UIScrollView : MonoBehaviour
{
    public enum Movement
    {
        Horizontal,
        Vertical,
        Unrestricted,
    }

    public delegate void OnDragNotification();

    public Movement movement = Movement.Horizontal;
    public OnDragNotification onDragStarted;
    public OnDragNotification onDragFinished;

    private UIPanel m_panel;

    public UIPanel panel
    {
        get
        {
            if (m_panel == null)
            {
                m_panel = GetComponent<UIPanel>();
            }
            return m_panel;
        }
    }

    public void MoveRelative(Vector3 relative)
    {
        transform.localPosition += relative;
        if (panel != null)
        {
            Vector2 offset = panel.clipOffset;
            offset.x -= relative.x;
            offset.y -= relative.y;
            panel.clipOffset = offset;
        }
    }

    public void ResetPosition()
    {
        SetDragAmount(0f, 0f, false);
    }

    public void SetDragAmount(float x, float y, bool updateScrollbars)
    {
        Vector2 min;
        Vector2 max;
        if (panel == null || !CalculateContentBounds(out min, out max))
        {
            return;
        }

        Vector4 clip = panel.baseClipRegion;
        Vector2 offset = panel.clipOffset;
        Vector2 center = new Vector2(clip.x + offset.x, clip.y + offset.y);
        Vector2 target = center;
        float viewWidth = clip.z;
        float viewHeight = clip.w;
        float contentWidth = max.x - min.x;
        float contentHeight = max.y - min.y;

        if (movement != Movement.Vertical && viewWidth > 0f && contentWidth > viewWidth)
        {
            target.x = min.x + viewWidth * 0.5f + (contentWidth - viewWidth) * Mathf.Clamp01(x);
        }
        if (movement != Movement.Horizontal && viewHeight > 0f && contentHeight > viewHeight)
        {
            target.y = max.y - viewHeight * 0.5f - (contentHeight - viewHeight) * Mathf.Clamp01(y);
        }

        // Moving the content by -d moves the view over it by +d.
        Vector2 delta = target - center;
        if (delta != Vector2.zero)
        {
            MoveRelative(new Vector3(-delta.x, -delta.y, 0f));
        }
    }

    /// <summary>The rectangle covering the active child widgets, in this object's space.</summary>
    private bool CalculateContentBounds(out Vector2 min, out Vector2 max)
    {
        min = new Vector2(float.MaxValue, float.MaxValue);
        max = new Vector2(float.MinValue, float.MinValue);
        bool found = false;

        UIWidget[] widgets = GetComponentsInChildren<UIWidget>();
        for (int i = 0; i < widgets.Length; i++)
        {
            Vector4 d = widgets[i].drawingDimensions;
            Transform wt = widgets[i].transform;
            Vector3 a = transform.InverseTransformPoint(wt.TransformPoint(new Vector3(d.x, d.y, 0f)));
            Vector3 b = transform.InverseTransformPoint(wt.TransformPoint(new Vector3(d.z, d.w, 0f)));
            min = Vector2.Min(min, Vector2.Min(a, b));
            max = Vector2.Max(max, Vector2.Max(a, b));
            found = true;
        }
        return found;
    }
}
