/*
 * Shows an equipment card. Awake finds the image and grade sprite, and Play sets the grade icon
 * from CommonSpriteName and replaces the image only when one is given.
 */
using UnityEngine;
using System;

public class UIIngameEquipCard : MonoBehaviour
{
    private UITexture texImage = null;
    private UISprite spriteGrade = null;

    private void Awake()
    {
        IngameUtility.FindComponent<UITexture>(this.gameObject, ref texImage, String.Empty);
        IngameUtility.FindComponent<UISprite>(this.gameObject, ref spriteGrade, "SpriteGrade");
    }

    public void Play(Texture2D _image, int _grade)
    {
        // A null image keeps the previous texture.
        if (null != _image)
            texImage.mainTexture = _image;

        spriteGrade.spriteName = CommonSpriteName.GetEquipGrade(_grade);
    }
}
