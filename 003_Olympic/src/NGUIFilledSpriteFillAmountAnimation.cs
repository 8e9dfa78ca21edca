/*
 * Each frame copies the inspector fillAmount onto a Filled-type UISprite found on this object or,
 * failing that, in its children, so animating the field animates the fill.
 */
using UnityEngine;

[ AddComponentMenu( "GALNEVEX/UTIL/NGUI FilledSprite Fill Amount Animation" ) ]
public class NGUIFilledSpriteFillAmountAnimation : MonoBehaviour
{
    UISprite m_filledSprite;

    //! Inspector
    public float fillAmount = 1.0f;

    void Awake()
    {
        m_filledSprite = gameObject.GetComponent<UISprite>( );
        if( m_filledSprite == null )
        {
            m_filledSprite = gameObject.GetComponentInChildren<UISprite>( );
        }

        // A sprite of any other type is dropped, which leaves Update doing nothing.
        if( m_filledSprite != null && m_filledSprite.type != UIBasicSprite.Type.Filled )
        {
            m_filledSprite = null;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if( m_filledSprite != null )
        {
            m_filledSprite.fillAmount = fillAmount;
        }
    }
}
