using UnityEngine;

/// <summary>
/// Copies the Inspector colour to the widget every frame, so any animated or script-set value of
/// this field reaches the widget.
/// </summary>
[ AddComponentMenu( "GALNEVEX/UTIL/NGUI Color Animation" ) ]
public class NGUIColorAnimation : MonoBehaviour
{
    UIWidget        m_widget;                               // UIButton, UILabel은 UIWidget의 컬러값을 수정해 주기만 해도 하위 컬러들까지 다 변경된다.

    //! Inspector
    public Color    color = new Color( 1.0f , 1.0f , 1.0f , 1.0f );

    void Awake()
    {
        m_widget = gameObject.GetComponent<UIWidget>( );
    }

    // Update is called once per frame
    void Update( )
    {
        if( m_widget != null )
        {
            m_widget.color = color;
        }
    }
}
