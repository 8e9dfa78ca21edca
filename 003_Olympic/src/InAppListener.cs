/*
 * Empty component that InAppManager.Instance adds alongside itself.
 */
using UnityEngine;

public class InAppListener : MonoBehaviour {
}
