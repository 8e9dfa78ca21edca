// Follows the player's drag from InputHelper during a game: IsDraging while the screen is held,
// and on release LastDragVector01, the drag from press to release in screen fractions (0..1 per
// axis, +y upward). GameSystemBase adds one to every game; its Update runs before the sports'
// LateUpdate, so a release is seen by them in the same frame.

using UnityEngine;

public class DragHelper : MonoBehaviour
{
    private static bool m_isDraging = false;
    private static Vector3 m_lastDragVector01 = Vector3.zero;

    private Vector3 m_startPos01;
    private Vector3 m_lastPos01;

    public static bool IsDraging
    {
        get { return m_isDraging; }
    }

    public static Vector3 LastDragVector01
    {
        get { return m_lastDragVector01; }
    }

    void Update()
    {
        if (InputHelper.IsPressed)
        {
            m_startPos01 = InputHelper.TouchPos01;
            m_lastPos01 = m_startPos01;
            m_isDraging = true;
        }
        else if (m_isDraging)
        {
            if (InputHelper.IsPress)
            {
                m_lastPos01 = InputHelper.TouchPos01;
            }
            else
            {
                // The last held position counts: a lifted finger may report no position of its own.
                m_lastDragVector01 = m_lastPos01 - m_startPos01;
                m_isDraging = false;
            }
        }
    }

    void OnDestroy()
    {
        m_isDraging = false;
    }
}
