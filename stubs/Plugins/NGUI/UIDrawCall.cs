// Stand-in for NGUI (not the real library): UIDrawCall, the batch a panel renders its widgets with. This
// stand-in renders nothing, so no draw calls are made and a widget's drawCall stays null.
using UnityEngine;

public class UIDrawCall : MonoBehaviour
{
    public delegate void OnRenderCallback(Material mat);

    public int renderQueue = 3000;
}
