/*
 * Shows a level number and a bar value: Awake looks up the "Progress Bar" slider and the
 * "LabelLevel" label, and Play writes both.
 */
using UnityEngine;

public class UIIngameExp : MonoBehaviour 
{
	protected UISlider sliderExpBar;
	protected UILabel  labelExp;
	
	// Use this for initialization
	void Awake () 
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
