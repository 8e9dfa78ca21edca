// Stand-in for NGUI (not the real library): UISprite, a sprite from an atlas, named by spriteName.
using UnityEngine;

public class UISprite : UIBasicSprite
{
    [SerializeField] private string mSpriteName;

    public string spriteName
    {
        get { return mSpriteName; }
        set { mSpriteName = value; }
    }
}
