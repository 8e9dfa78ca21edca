// Stand-in for NGUI (not the real library): UIPanel, the container that orders and clips its widgets. It
// holds alpha, depth, render queue and clip region; OnInit runs at Start (and on re-enable after that),
// OnUpdate every Update. Subclasses override the protected hooks.
using UnityEngine;

public class UIPanel : MonoBehaviour
{
    [SerializeField] private float mAlpha = 1f;
    [SerializeField] private int mDepth;
    [SerializeField] private Vector4 mClipRange = Vector4.zero;
    [SerializeField] private Vector2 mClipOffset = Vector2.zero;

    public int startingRenderQueue = 3000;

    private GameObject m_cachedGameObject;
    private Transform m_cachedTransform;
    private bool m_started;

    public GameObject cachedGameObject
    {
        get
        {
            if (m_cachedGameObject == null)
            {
                m_cachedGameObject = gameObject;
            }
            return m_cachedGameObject;
        }
    }

    public Transform cachedTransform
    {
        get
        {
            if (m_cachedTransform == null)
            {
                m_cachedTransform = transform;
            }
            return m_cachedTransform;
        }
    }

    public float alpha
    {
        get { return mAlpha; }
        set { mAlpha = Mathf.Clamp01(value); }
    }

    public int depth
    {
        get { return mDepth; }
        set { mDepth = value; }
    }

    /// <summary>The clip rectangle (centre x, centre y, width, height) in the panel's space; zero size means no clipping.</summary>
    public Vector4 baseClipRegion
    {
        get { return mClipRange; }
        set { mClipRange = value; }
    }

    /// <summary>How far the clip region has been moved by scrolling.</summary>
    public Vector2 clipOffset
    {
        get { return mClipOffset; }
        set { mClipOffset = value; }
    }

    protected virtual void OnInit()
    {
    }

    protected virtual void OnEnable()
    {
        if (m_started)
        {
            OnInit();
        }
    }

    protected virtual void OnDisable()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    void Start()
    {
        m_started = true;
        OnInit();
    }

    void Update()
    {
        OnUpdate();
    }
}
