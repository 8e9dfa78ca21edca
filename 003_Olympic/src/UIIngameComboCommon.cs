/*
 * Base component for combo popups. Play activates the object, writes the combo text into every
 * label, plays the indexed clip and sound, then calls the virtual OnPlay hook. Subclasses extend
 * it through OnAwake, OnPlay and OnPlayAnimation rather than by replacing Awake or Play.
 */
using System;

public class UIIngameComboCommon : MonoBehaviourObject
{
    public UnityEngine.AudioClip comboAudioClip;
    public UILabel[] comboLabels;
    public UnityEngine.AnimationClip[] animations;

    protected void Awake()
    {
        // With no labels assigned, this falls back to a child named "txtCombo"; if none is found,
        // the field is left as it was.
        if (comboLabels == null || comboLabels.Length == 0)
        {
            UILabel label = null;
            IngameUtility.FindComponent<UILabel>(gameObject, ref label, "txtCombo");
            if (label != null)
            {
                comboLabels = new UILabel[1];
                comboLabels[0] = label;
            }
        }

        OnAwake();
    }

    public void Play(int combo, int index)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        String comboString = ComboText(combo);
        foreach (UILabel label in comboLabels)
            label.text = comboString;
        PlayAnimation(index);

        if (comboAudioClip != null)
            AudioManager.Instance.PlayAudioClip(comboAudioClip);
        OnPlay(combo, index);
    }

    protected void PlayAnimation(int index)
    {
        // An index past the clip list skips both the animation and OnPlayAnimation.
        if (index >= animations.Length)
            return;
        
        GetComponent<UnityEngine.Animation>().Stop();
        GetComponent<UnityEngine.Animation>().Play(animations[index].name);
        OnPlayAnimation(index);
    }

    protected String ComboText(int combo)
    {
        // A combo of zero blanks every label instead of showing a zero count.
        if (combo == 0)
            return "";
        return I2.Loc.LocalizationManager.GetTermTranslationArgs("Number", combo) + " Combo";
    }

    protected virtual void OnAwake() { }
    protected virtual void OnPlay(int combo, int index) { }
    protected virtual void OnPlayAnimation(int index) { }
}
