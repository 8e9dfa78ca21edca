// Stand-in for the Unity-wiki drop-in script TextGizmo (not the original file). It draws labels in the
// editor's scene view only; there is no editor here, so drawing has nothing to draw on.
using UnityEngine;

public class TextGizmo
{
    public static void DrawText(Vector3 position, string text)
    {
    }
}
