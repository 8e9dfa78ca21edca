// Stand-in for NGUI (not the real library): UIWrapContent, which keeps a few child items under a scroll
// view and moves the ones that scroll out on one side over to the other, so they can show other entries.
// Items sit itemSize apart; an item's real index is its position divided by itemSize (0, -1, -2, ...
// downwards when vertical; 0, 1, 2, ... rightwards when horizontal). minIndex == maxIndex leaves the range
// unbounded. onInitializeItem runs for every item placed. This project's additions: when the scroll view
// has moved, onStartUpdate runs, then onUpdateItem for every item with its distance from the view's centre
// along the scroll axis.
using System.Collections.Generic;
using UnityEngine;

public class UIWrapContent : MonoBehaviour
{
    public delegate void OnInitializeItem(GameObject go, int wrapIndex, int realIndex);
    public delegate void OnUpdateItem(GameObject go, int wrapIndex, int realIndex, float delta);

    public int itemSize = 100;
    public int minIndex;
    public int maxIndex;

    public OnInitializeItem onInitializeItem;
    public System.Action onStartUpdate;
    public OnUpdateItem onUpdateItem;

    private readonly List<Transform> m_children = new List<Transform>();
    private UIPanel m_panel;
    private bool m_horizontal;
    private Vector3 m_lastPanelPosition;

    void Start()
    {
        SortBasedOnScrollMovement();
    }

    void Update()
    {
        if (!CacheScrollView())
        {
            return;
        }

        Vector3 panelPosition = m_panel.cachedTransform.localPosition;
        if (panelPosition == m_lastPanelPosition)
        {
            return;
        }
        m_lastPanelPosition = panelPosition;

        if (onStartUpdate != null)
        {
            onStartUpdate();
        }
        WrapContent();
        if (onUpdateItem != null)
        {
            float center = ViewCenter();
            for (int i = 0; i < m_children.Count; i++)
            {
                Transform t = m_children[i];
                if (t == null)
                {
                    continue;
                }
                float position = m_horizontal ? t.localPosition.x : t.localPosition.y;
                onUpdateItem(t.gameObject, i, RealIndex(t), position - center);
            }
        }
    }

    /// <summary>Orders the active children by position, lines them up from the start and wraps them into view.</summary>
    public void SortBasedOnScrollMovement()
    {
        if (!CacheScrollView())
        {
            return;
        }

        m_children.Clear();
        for (int i = 0; i < transform.childCount; i++)
        {
            Transform child = transform.GetChild(i);
            if (child.gameObject.activeSelf)
            {
                m_children.Add(child);
            }
        }

        if (m_horizontal)
        {
            m_children.Sort(delegate (Transform a, Transform b) { return a.localPosition.x.CompareTo(b.localPosition.x); });
        }
        else
        {
            m_children.Sort(delegate (Transform a, Transform b) { return b.localPosition.y.CompareTo(a.localPosition.y); });
        }

        for (int i = 0; i < m_children.Count; i++)
        {
            Transform t = m_children[i];
            t.localPosition = m_horizontal ? new Vector3(i * itemSize, 0f, 0f) : new Vector3(0f, -i * itemSize, 0f);
            UpdateItem(t, i);
        }

        WrapContent();
        m_lastPanelPosition = m_panel.cachedTransform.localPosition;
    }

    private bool CacheScrollView()
    {
        UIScrollView scroll = NGUITools.FindInParents<UIScrollView>(gameObject);
        if (scroll == null || scroll.panel == null || scroll.movement == UIScrollView.Movement.Unrestricted)
        {
            return false;
        }
        m_panel = scroll.panel;
        m_horizontal = scroll.movement == UIScrollView.Movement.Horizontal;
        return true;
    }

    /// <summary>The centre of the panel's view along the scroll axis, in this object's space.</summary>
    private float ViewCenter()
    {
        Vector4 clip = m_panel.baseClipRegion;
        Vector2 offset = m_panel.clipOffset;
        Vector3 world = m_panel.cachedTransform.TransformPoint(new Vector3(clip.x + offset.x, clip.y + offset.y, 0f));
        Vector3 local = transform.InverseTransformPoint(world);
        return m_horizontal ? local.x : local.y;
    }

    private void WrapContent()
    {
        float extents = itemSize * m_children.Count * 0.5f;
        float center = ViewCenter();

        for (int i = 0; i < m_children.Count; i++)
        {
            Transform t = m_children[i];
            if (t == null)
            {
                continue;
            }

            Vector3 pos = t.localPosition;
            float distance = (m_horizontal ? pos.x : pos.y) - center;
            float shift;
            if (distance < -extents)
            {
                shift = extents * 2f;
            }
            else if (distance > extents)
            {
                shift = -extents * 2f;
            }
            else
            {
                continue;
            }

            if (m_horizontal)
            {
                pos.x += shift;
            }
            else
            {
                pos.y += shift;
            }

            int realIndex = Mathf.RoundToInt((m_horizontal ? pos.x : pos.y) / itemSize);
            if (minIndex == maxIndex || (minIndex <= realIndex && realIndex <= maxIndex))
            {
                t.localPosition = pos;
                UpdateItem(t, i);
            }
        }
    }

    private int RealIndex(Transform t)
    {
        return Mathf.RoundToInt((m_horizontal ? t.localPosition.x : t.localPosition.y) / itemSize);
    }

    private void UpdateItem(Transform t, int index)
    {
        if (onInitializeItem != null)
        {
            onInitializeItem(t.gameObject, index, RealIndex(t));
        }
    }
}
