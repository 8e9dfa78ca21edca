/*
 * Shows the player's level and experience progress: Awake looks up a child slider and label by
 * name, and Play writes the level number and fills the bar.
 */
using UnityEngine;
using System;

public class IngameExp : MonoBehaviour
{
    protected UISlider sliderExpBar = null;
    protected UILabel labelExp = null;

    private void Awake()
    {
        IngameUtility.FindComponent<UISlider>(this.gameObject, ref sliderExpBar, "Progress Bar");
        IngameUtility.FindComponent<UILabel>(this.gameObject, ref labelExp, "LabelLevel");
    }

    public void Play(int level, float value)
    {
        labelExp.text = level.ToString();
        sliderExpBar.value = value;
    }
}
