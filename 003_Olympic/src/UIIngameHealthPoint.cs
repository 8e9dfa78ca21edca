/*
 * Shows health as a slider ratio and a localized number, activating the object on first use.
 */
using UnityEngine;

public class UIIngameHealthPoint : MonoBehaviour 
{
	public UISlider healthSlider = null;
    public UILabel healthLabel = null;

    public void Play(float ratio, int health)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        healthSlider.value = ratio;
        healthLabel.text = Localization.Get("Number", health);
    }
}
