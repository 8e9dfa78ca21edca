// Stand-in for NGUI (not the real library): UIBasicSprite, the base of sprites and textures. It holds the
// sprite type and fill amount and fills a quad's geometry for its subclasses.
using UnityEngine;

public abstract class UIBasicSprite : UIWidget
{
    public enum Type
    {
        Simple,
        Sliced,
        Tiled,
        Filled,
        Advanced,
    }

    [SerializeField] protected Type mType = Type.Simple;
    [SerializeField] protected float mFillAmount = 1f;

    public virtual Type type
    {
        get { return mType; }
        set { mType = value; }
    }

    public float fillAmount
    {
        get { return mFillAmount; }
        set { mFillAmount = Mathf.Clamp01(value); }
    }

    public virtual bool premultipliedAlpha
    {
        get { return false; }
    }

    /// <summary>
    /// Adds one quad covering drawingDimensions, mapped onto the outer UV rectangle, in the widget's
    /// colour (the inner rectangle is for sliced borders, which this stand-in does not cut).
    /// </summary>
    protected void Fill(BetterList<Vector3> verts, BetterList<Vector2> uvs, BetterList<Color32> cols, Rect outer, Rect inner)
    {
        Vector4 v = drawingDimensions;
        Color32 c = color;

        verts.Add(new Vector3(v.x, v.y));
        verts.Add(new Vector3(v.x, v.w));
        verts.Add(new Vector3(v.z, v.w));
        verts.Add(new Vector3(v.z, v.y));

        uvs.Add(new Vector2(outer.xMin, outer.yMin));
        uvs.Add(new Vector2(outer.xMin, outer.yMax));
        uvs.Add(new Vector2(outer.xMax, outer.yMax));
        uvs.Add(new Vector2(outer.xMax, outer.yMin));

        for (int i = 0; i < 4; i++)
        {
            cols.Add(c);
        }
    }
}
