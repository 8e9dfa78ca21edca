/*
 * Moves the required TrailRenderer to follow the touch position in world space while input is
 * held, so the trail traces the drag. Update switches on m_isDraging: a press starts the drag,
 * release stops it, and each frame between them repositions the trail.
 */
using UnityEngine;

[ RequireComponent( typeof( TrailRenderer ) ) ]
public class DragLineRenderer : MonoBehaviour
{
    // 생성된 트레일을 업데이트 하기 위한 카메라
    public Camera gameCamera;

    // 드래그 관련 변수들
    private bool			m_isDraging = false;

    private TrailRenderer   m_trailRenderer;
    private Transform       m_trailRendererTransform;

    void Awake()
    {
        m_trailRenderer = GetComponent( typeof( TrailRenderer ) ) as TrailRenderer;
        m_trailRendererTransform = m_trailRenderer.transform;

        if( gameCamera == null )
        {
            gameCamera = Camera.main;
        }
    }

    void Update()
    {
        if( m_isDraging == false && InputHelper.IsPressed == true )
        {
            StartDrag();
        }
        else if( m_isDraging == true && InputHelper.IsPress == false )
        {
            StopDrag();
        }
        else if( m_isDraging == true )
        {
            UpdateDrag();
        }
    }

    void StartDrag()
    {
        m_isDraging = true;
    }

    void StopDrag()
    {
        m_isDraging = false;
    }

    void UpdateDrag()
    {
        Vector3 position = InputHelper.TouchPos;
        // ScreenToWorldPoint takes z as the distance from gameCamera, so the trail sits one world
        // unit in front of it.
        position.z = 1.0f;

        m_trailRendererTransform.position = gameCamera.ScreenToWorldPoint( position );
    }
}
