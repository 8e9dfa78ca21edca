/*
 * Disable switches off the whole GameObject this component is on.
 */
using UnityEngine;

public class OnDisableAnimation : MonoBehaviour {

    void Disable()
    {
        gameObject.SetActive(false);
    }
}
