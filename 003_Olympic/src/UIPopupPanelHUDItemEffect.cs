/*
 * Briefly shows which consumable boosts are active, then closes itself. On the first show only, it
 * fills up to two slots (ChanceStart, then ChanceUp), centers a lone slot horizontally, hides
 * unused slots, plays the panel animation with a sound, and calls Out when the animation stops.
 * With no active items, or without an animationObject, it closes immediately.
 */
using UnityEngine;
using System.Collections;
using Olympic.Common;

public class UIPopupPanelHUDItemEffect : UIPopupPanel
{

    [System.Serializable]
    public struct ItemInformation
    {
        public GameObject objectItem;
        public UISprite   spriteItem;
        public UILabel    labelItem;
    }

    public AudioClip audioEffect;

    public ItemInformation[] itemInformation;

    protected override void OnIn(bool isFirstCall)
    {
        if (isFirstCall)
        {

            // itemCount is both the number of active items and the index of the next free slot, so
            // itemInformation needs two entries when both items are active.
            int itemCount = 0;

            if (EquipManager.Instance.IsChanceActivateItemUsing)
            {
                itemInformation[itemCount].spriteItem.spriteName = CommonSpriteName.GetConsumableItem((int)eConsumableItem.ChanceStart);
                itemInformation[itemCount].labelItem.text = I2.Loc.LocalizationManager.GetTermTranslation(eConsumableItem.ChanceStart.ToString());
                itemCount++;
            }

            if (EquipManager.Instance.IsChanceUpItemUsing)
            {
                itemInformation[itemCount].spriteItem.spriteName = CommonSpriteName.GetConsumableItem((int)eConsumableItem.ChanceUp);
                itemInformation[itemCount].labelItem.text = I2.Loc.LocalizationManager.GetTermTranslation(eConsumableItem.ChanceUp.ToString());
                itemCount++;
            }

            if (itemCount == 0)
                Out();
            else
            {
                if (itemCount == 1)
                {
                    // With one item, the slot's world x is set to 0 so it sits centered rather
                    // than at its left-hand layout position.
                    Vector3 position = itemInformation[0].objectItem.transform.position;
                    position.x = 0;
                    itemInformation[0].objectItem.transform.position = position;
                }
                for (int i = 0; i < itemInformation.Length; ++i)
                    itemInformation[i].objectItem.SetActive(itemCount > i ? true : false);

                if (animationObject != null)
                {
                    StartCoroutine(EndAnimationOut());
                    AudioManager.Instance.PlayAudioClip(audioEffect);
                }
                else
                {
                    Out();
                }
            }
        }
    }

    private IEnumerator EndAnimationOut()
    {
        animationObject.Play();
        // Waits one frame after Play before polling isPlaying each frame, then closes once the
        // clip has stopped.
        yield return null;
        while (animationObject.isPlaying)
        {
            yield return null;
        }

        Out();
    }
}
