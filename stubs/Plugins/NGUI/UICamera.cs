// Stand-in for NGUI (not the real library): UICamera, the component on an NGUI camera that turns mouse and
// touch input into events; it holds which inputs it takes.
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public bool useMouse = true;
    public bool useTouch = true;
}
