/*
 * Writes a localized score to its labels and plays a clip chosen by index from a serialized
 * AnimationClip list, with OnAwake, OnPlay and OnPlayAnimation as hooks for subclasses.
 */
using UnityEngine;

public class UIIngameScoreCommon : MonoBehaviourObject
{
    public UILabel[] scoreLabels;
    public AnimationClip[] animations;

    protected void Awake()
    {
        // With no assigned labels, a child label named txtScore is used as the only label.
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

        OnAwake();
    }

    //------------------------------------------------------------------------
    // public : 
    //------------------------------------------------------------------------
    public void Play(int score, int index)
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

        PlayAnimation(index);

        // OnPlay runs even when the index was out of range and no animation started.
        OnPlay(score, index);
    }

    //------------------------------------------------------------------------
    // animations : 
    //------------------------------------------------------------------------
    protected void PlayAnimation(int index)
    {
        // An index at or past the list length plays nothing and skips OnPlayAnimation.
        if (index >= animations.Length)
        {
            return;
        }
        GetComponent<Animation>().Stop();
        // Plays the clip by name, so each listed clip must also be present on this object's
        // Animation component.
        GetComponent<Animation>().Play(animations[index].name);

        OnPlayAnimation(index);
    }

    //------------------------------------------------------------------------
    // virtual method :
    //------------------------------------------------------------------------
    protected virtual void OnAwake() { }
    protected virtual void OnPlay(int score, int index) { }
    protected virtual void OnPlayAnimation(int index) { }
}
