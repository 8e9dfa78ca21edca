/*
 * Fills score and combo labels with localized numbers and plays a clip chosen by fever level, with
 * an optional combo sound. When the serialized arrays are empty, Awake falls back to child labels
 * and to the clip names of the Animation component, then calls the OnAwake hook. Both Play
 * overloads share the label and animation steps and end in OnPlay, so subclasses extend the
 * behavior through the three virtual hooks.
 */
using UnityEngine;

public class UIIngameScoreCombo : MonoBehaviourObject
{
    public AudioClip comboAudioClip;

    public UILabel[] scoreLabels;
    public UILabel[] comboLabels;
    public string[] feverAnimations;

    protected void Awake()
    {
        // With no assigned score labels, a child label named txtScore becomes a one-element array;
        // if no such label is found, the field stays as it was.
        if (scoreLabels == null || scoreLabels.Length == 0)
        {
            UILabel label = null;
            IngameUtility.FindComponent(gameObject, ref label, "txtScore");
            if (null != label)
            {
                scoreLabels = new UILabel[1];
                scoreLabels[0] = label;
            }
        }

        if (comboLabels == null || comboLabels.Length == 0)
        {
            UILabel label = null;
            IngameUtility.FindComponent(gameObject, ref label, "txtCombo");
            if (null != label)
            {
                comboLabels = new UILabel[1];
                comboLabels[0] = label;
            }
        }

        // Clip names come from this object's Animation component, so fever values index that list.
        if (feverAnimations == null || feverAnimations.Length == 0)
        {
            if (null != GetComponent<Animation>())
            {
                IngameUtility.FindAnimNames(GetComponent<Animation>(), ref feverAnimations);
            }
        }

        OnAwake();
    }

    //------------------------------------------------------------------------
    // public : 
    //------------------------------------------------------------------------
    public void Play(int score, int combo, int fever)
    {
        // A combo of 0 goes to the score-only overload, which blanks the combo text and plays no
        // combo sound.
        if (combo == 0)
        {
            Play(score, fever);
            return;
        }

        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        // The score text is the localized "Number" term with the score as its argument, and it is
        // written to every score label.
        string scoreText = I2.Loc.LocalizationManager.GetTermTranslationArgs("Number", score);
        foreach (UILabel label in scoreLabels)
        {
            label.text = scoreText;
        }

        string comboText = ComboText(combo);
        foreach (UILabel label in comboLabels)
        {
            label.text = comboText;
        }

        PlayAnimation(fever);
        if (null != comboAudioClip)
        {
            AudioManager.Instance.PlayAudioClip(comboAudioClip);
        }

        OnPlay(score, combo, fever);
    }

    /// <summary>
    /// On the score-only path, the combo labels get an empty string and OnPlay receives a combo of
    /// 0.
    /// </summary>
    public void Play(int score, int fever)
    {
        if (!gameObject.activeSelf)
        {
            gameObject.SetActive(true);
        }

        string scoreText = I2.Loc.LocalizationManager.GetTermTranslationArgs("Number", score);
        foreach (UILabel label in scoreLabels)
        {
            label.text = scoreText;
        }

        string comboText = string.Empty;
        foreach (UILabel label in comboLabels)
        {
            label.text = comboText;
        }

        PlayAnimation(fever);
        OnPlay(score, 0, fever);
    }

    //------------------------------------------------------------------------
    // animations : 
    //------------------------------------------------------------------------
    protected void PlayAnimation(int fever)
    {
        // A fever value at or past the clip count skips both the animation and OnPlayAnimation,
        // while the labels that Play already set stay as they are.
        if (fever >= feverAnimations.Length)
        {
            return;
        }
        // Stopping first lets a repeat call with the same clip restart it from the beginning.
        GetComponent<Animation>().Stop();
        GetComponent<Animation>().Play(feverAnimations[fever]);

        OnPlayAnimation(fever);
    }

    //------------------------------------------------------------------------
    // combo
    //------------------------------------------------------------------------
    protected string ComboText(int combo)
    { 
        // Appends the literal " Combo" to the localized "Number" rendering of the combo count.
        return I2.Loc.LocalizationManager.GetTermTranslationArgs("Number", combo) + " Combo";
    }

    //------------------------------------------------------------------------
    // virtual method :
    //------------------------------------------------------------------------
    protected virtual void OnAwake() { }
    protected virtual void OnPlay(int score, int combo, int fever) { }
    protected virtual void OnPlayAnimation(int fever) { }
}
