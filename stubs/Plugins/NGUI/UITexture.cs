// Stand-in for NGUI (not the real library): UITexture, a widget drawing one texture with an optional
// material.
using UnityEngine;

public class UITexture : UIBasicSprite
{
    [SerializeField] private Texture mTexture;
    [SerializeField] private Material mMat;
    [SerializeField] private Shader mShader;

    public override Texture mainTexture
    {
        get
        {
            if (mTexture != null)
            {
                return mTexture;
            }
            return mMat != null ? mMat.mainTexture : null;
        }
        set { mTexture = value; }
    }

    public override Material material
    {
        get { return mMat; }
        set { mMat = value; }
    }

    public override Shader shader
    {
        get
        {
            if (mMat != null)
            {
                return mMat.shader;
            }
            return mShader;
        }
        set { mShader = value; }
    }

    /// <summary>Sizes the widget to its texture, then snaps it onto whole pixels.</summary>
    public override void MakePixelPerfect()
    {
        Texture tex = mainTexture;
        if (tex != null)
        {
            width = tex.width;
            height = tex.height;
        }
        base.MakePixelPerfect();
    }
}
