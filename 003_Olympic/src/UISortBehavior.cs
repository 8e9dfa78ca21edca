/*
 * Keeps a renderer drawn just behind or in front of a UI widget by setting the render queue of its
 * materials every LateUpdate to one below or one above the queue of the widget's draw call. In
 * edit mode it writes the shared materials and puts 3000 back on disable.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UISortBehavior : MonoBehaviour
{
    public enum WidgetSortType
    {
        Back,
        Front,
    }

    const int originRenderQueue = 3000;
    public UIWidget targetWidget;

    [System.NonSerialized]
    private Renderer m_renderer;

    public WidgetSortType sortType;

    void Awake()
    {
        m_renderer = GetComponent<Renderer>();
        if (null == m_renderer)
        {
        }
    }

    void OnDisable()
    {
        if (m_renderer && IsEditMode)
        {
            foreach (var mat in m_renderer.sharedMaterials)
            {
                if (null != mat)
                    mat.renderQueue = originRenderQueue;
            }
        }
    }

    void LateUpdate()
    {
        // Without a renderer nothing is sorted; in edit mode the lookup is retried each frame
        // until one appears.
        if (null == m_renderer)
        {
            if (IsEditMode)
            {
                m_renderer = GetComponent<Renderer>();
            }
            return;
        }

        if (null == targetWidget || null == targetWidget.drawCall)
            return;

        int queue = originRenderQueue;
        // Example: a draw call queue of 3005 gives 3004 for Back and 3006 for Front.
        if (sortType == WidgetSortType.Back)
        {
            queue = targetWidget.drawCall.renderQueue - 1;
        }
        else
        {
            queue = targetWidget.drawCall.renderQueue + 1;
        }

        // Play mode writes per-renderer material copies, leaving shared material assets unchanged.
        if (Application.isEditor && !Application.isPlaying)
        {
            foreach (var mat in m_renderer.sharedMaterials)
            {
                if (null != mat)
                    mat.renderQueue = queue;
            }
        }
        else
        {
            foreach (var mat in m_renderer.materials)
            {
                if (null != mat)
                    mat.renderQueue = queue;
            }
        }
    }

    private bool IsEditMode
    {
        get
        {
            return Application.isEditor && !Application.isPlaying;
        }
    }
}
