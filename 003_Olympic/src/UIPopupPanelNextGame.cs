/*
 * Plays the panel's animation when shown, then advances the triathlon to its next game once the
 * animation has finished.
 */
using UnityEngine;

public class UIPopupPanelNextGame : UIPopupPanel
{
    public void Show()
    {
        gameObject.SetActive(true);
        GetComponent<Animation>().Play();
    }

    public void Hide()
    {
        GetComponent<Animation>().Stop();
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Update runs on every frame while the object is active, so NextGame is called on each
        // frame after the animation ends until Hide deactivates the panel.
        if (!GetComponent<Animation>().isPlaying)
        {
            TriathlonManager.Instance.NextGame();
        }
    }
}
