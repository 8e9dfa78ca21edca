// Stand-in for NGUI (not the real library): UIAnchor, which pins an object to a side of the screen; it
// holds the side.
using UnityEngine;

public class UIAnchor : MonoBehaviour
{
    public enum Side
    {
        BottomLeft,
        Left,
        TopLeft,
        Top,
        TopRight,
        Right,
        BottomRight,
        Bottom,
        Center,
    }

    public Side side = Side.Center;
}
