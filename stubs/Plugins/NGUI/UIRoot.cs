// Stand-in for NGUI (not the real library): UIRoot, the top of an NGUI hierarchy (found with
// FindObjectsOfType; its UICamera is a child).
using UnityEngine;

public class UIRoot : MonoBehaviour
{
}
