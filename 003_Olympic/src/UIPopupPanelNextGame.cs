using UnityEngine;

public class UIPopupPanelNextGame : UIPopupPanel
{
    public void Show()
    {
        GetComponent<Animation>().Play();
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        GetComponent<Animation>().Stop();
        gameObject.SetActive(false);
    }

    void Update()
    {
        // Once the animation finishes, NextGame is called every frame until the panel is hidden or
        // disabled.
        if (!GetComponent<Animation>().isPlaying)
        {
            TriathlonManager.Instance.NextGame();
        }
    }
}
