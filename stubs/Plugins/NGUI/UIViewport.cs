// Stand-in for NGUI (not the real library): UIViewport, which fits a camera's view to a screen region; it
// holds the full size.
using UnityEngine;

public class UIViewport : MonoBehaviour
{
    public float fullSize = 1f;
}
