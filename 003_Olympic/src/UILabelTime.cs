/*
 * Shows the active UIProgressBar's value times maxTime with one decimal; for example, 0.45 × 10
 * gives "4.5".
 */
using UnityEngine;

[ExecuteInEditMode]
public class UILabelTime : MonoBehaviour {
	
	public UILabel Label;
	public float maxTime = 10f;

    public void SetCurrentTime()
    {
        if(UIProgressBar.current != null)
        {
            Label.text = string.Format("{0:0.0}", UIProgressBar.current.value * maxTime);
        }
    }
}
