/*
 * Popup panel whose Play writes the added time as a plain integer.
 */
using UnityEngine;

public class UIIngameLastTimeUp : UIPopupPanel
{
    public UILabel labelAddTime;

    public void Play(int addTime)
    {
        labelAddTime.text = addTime.ToString();
    }
}
