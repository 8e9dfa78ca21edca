using UnityEngine;

/// <summary>
/// The player's single touch, read from UnityEngine.Input: the first finger on a touch screen,
/// else the left mouse button. Positions are in pixels, origin at the bottom left.
/// </summary>
public class InputHelper
{
    /// <summary>
    /// True while the screen is held.
    /// </summary>
    public static bool IsPress
    {
        get
        {
            if (Input.touchCount > 0)
            {
                TouchPhase phase = Input.touches[0].phase;
                return phase != TouchPhase.Ended && phase != TouchPhase.Canceled;
            }
            return Input.GetMouseButton(0);
        }
    }

    /// <summary>
    /// True only in the frame the screen is first touched.
    /// </summary>
    public static bool IsPressed
    {
        get
        {
            if (Input.touchCount > 0)
            {
                return Input.touches[0].phase == TouchPhase.Began;
            }
            return Input.GetMouseButtonDown(0);
        }
    }

    /// <summary>
    /// True in the frame the Android back button (Escape) is pressed.
    /// </summary>
    public static bool IsPressedBackButton
    {
        get { return Input.GetKeyDown(KeyCode.Escape); }
    }

    public static Vector3 TouchPos
    {
        get
        {
            if (Input.touchCount > 0)
            {
                return Input.touches[0].position;
            }
            return Input.mousePosition;
        }
    }

    /// <summary>
    /// TouchPos divided by the screen size (0..1 on each axis).
    /// </summary>
    public static Vector3 TouchPos01
    {
        get
        {
            Vector3 pos = TouchPos;
            pos.x = pos.x / Screen.width;
            pos.y = pos.y / Screen.height;
            return pos;
        }
    }
}
