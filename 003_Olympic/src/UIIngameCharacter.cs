/*
 * Shows a character's score and an optional profile photo. The photo texture stays hidden until a
 * successful load supplies one, and UpdateScore writes the score through the "Number" localization
 * term.
 */
using UnityEngine;

public class UIIngameCharacter : MonoBehaviour
{
    public UITexture texCharacter = null;
    public UITexture texPhoto = null;
    public UILabel labelScore = null;

	void Start () 
    {
        texPhoto.enabled = false;

        Texture photo = null;
        if (photo != null)
        {
            texPhoto.mainTexture = photo;
            texPhoto.enabled = true;
        }
	}

    public void Play()
    {
        
    }

    public void UpdateScore(int score)
    {
        labelScore.text = Localization.Get("Number", score); 
    }

    private void ProfileLoadComplete(WWWManager.WWWObject wwwObject)
    {
        // A failed load returns early and leaves the photo hidden, as Start set it.
        if (!WWWManager.IsSuccessWWWObject(wwwObject))
            return;

        texPhoto.mainTexture = wwwObject.Texture;
        texPhoto.enabled = true;
    }
}
