// Stand-in for NGUI (not the real library): UIWidget, the base of everything NGUI draws. It holds its
// colour and size; the rendering members are virtual so widgets can supply their own texture, material,
// shader and geometry. Nothing is rendered here, so drawCall stays null.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
    [SerializeField] protected Color mColor = Color.white;
    [SerializeField] protected int mWidth = 100;
    [SerializeField] protected int mHeight = 100;

    /// <summary>Called by the draw call that renders this widget, with its material.</summary>
    public UIDrawCall.OnRenderCallback onRender;

    public Color color
    {
        get { return mColor; }
        set { mColor = value; }
    }

    public float alpha
    {
        get { return mColor.a; }
        set { mColor.a = value; }
    }

    public int width
    {
        get { return mWidth; }
        set { mWidth = Mathf.Max(0, value); }
    }

    public int height
    {
        get { return mHeight; }
        set { mHeight = Mathf.Max(0, value); }
    }

    /// <summary>The draw call rendering this widget; none here, as nothing is rendered.</summary>
    public UIDrawCall drawCall
    {
        get { return null; }
    }

    public virtual Texture mainTexture
    {
        get { return null; }
        set { }
    }

    public virtual Material material
    {
        get { return null; }
        set { }
    }

    public virtual Shader shader
    {
        get { return null; }
        set { }
    }

    public virtual Vector4 border
    {
        get { return Vector4.zero; }
        set { }
    }

    /// <summary>The widget's rectangle (left, bottom, right, top) around its centre, in local units.</summary>
    public virtual Vector4 drawingDimensions
    {
        get { return new Vector4(-mWidth * 0.5f, -mHeight * 0.5f, mWidth * 0.5f, mHeight * 0.5f); }
    }

    protected virtual void Awake()
    {
    }

    /// <summary>Adds the widget's geometry to the lists; a plain widget has none.</summary>
    public virtual void OnFill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols)
    {
    }

    /// <summary>Snaps the widget onto whole pixels.</summary>
    public virtual void MakePixelPerfect()
    {
        Vector3 pos = transform.localPosition;
        transform.localPosition = new Vector3(Mathf.Round(pos.x), Mathf.Round(pos.y), Mathf.Round(pos.z));
    }
}
