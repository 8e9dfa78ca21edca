/*
 * Exposes PlayPanelPopup, whose body is empty, so calling it has no effect.
 */
using UnityEngine;

public class UIIngameNewRecord : MonoBehaviour
{
    public void PlayPanelPopup()
    {
    }

}
