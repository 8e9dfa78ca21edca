/*
 * Fills a versus profile card from grade, level, name and portrait, and plays skill and hit
 * effects, returning their durations in seconds.
 */
using UnityEngine;

public class UIIngameVsProfile : MonoBehaviourObject
{
	public UISprite					spriteGrade;
    public UILabel					labelLevel;
	public UILabel					labelName;
	public UITexture				texCharacter;
	public UISprite					spriteFrame;
	public UISprite					spriteFrameBg;

	public UILabel					labelEffect;
	public Animation				aniEffect;

	public GameObject				skillEffect;
	public UITexture				texSkillIcon;
	public GameObject[]				hitParticle;
	

	private string[]				m_animationName;
	

	void Awake()
	{
		// Names are stored in the order _animation enumerates its states, and HitEffect's index
		// selects from this list.
		m_animationName = new string[_animation.GetClipCount()];
		int i = 0;
		foreach(AnimationState animState in _animation)
		{
			m_animationName[i++] = animState.name;
		}
	}

	public void Play(int _grade, int _level, string _name, Texture2D _texCharacter)
	{
        labelLevel.text         = _level.ToString();
        labelName.text          = _name;
        spriteGrade.spriteName  = CommonSpriteName.GetCharacterGrade(_grade);
        spriteFrame.spriteName  = CommonSpriteName.GetCharacterGradeFrame(_grade);
        spriteFrameBg.spriteName= CommonSpriteName.GetCharacterGradeFrameBg(_grade);                    
        texCharacter.mainTexture = _texCharacter;
	}

	public float PlayEffect(int skillId, Texture2D _skillIcon)
	{
		// A skill id of 0 or less shows no effect and returns a duration of 0.
		if( skillId <= 0 )
		{
			return 0f;
		}

        texSkillIcon.mainTexture = _skillIcon;

		// Turning the effect off and then on again restarts it even when it is already showing.
		skillEffect.SetActive(false);
		skillEffect.SetActive(true);

        // Returns the length of the first state on the effect's Animation, or 0 when it has none.
        foreach (AnimationState animState in skillEffect.GetComponent<Animation>())
        {
            return animState.length;
        }
        return 0f;
	}

	/// <summary>
	/// The index selects both the clip and the hitParticle entry, so the two lists must line up.
	/// </summary>
	public float HitEffect(int index,string value)
	{
		PlayAnim(index);
        
        hitParticle[index].SetActive(false);
        hitParticle[index].SetActive(true);

		// The label is toggled in the same way so that its display restarts before the new text is
		// set.
		labelEffect.gameObject.SetActive(false);
		labelEffect.gameObject.SetActive(true);
		labelEffect.text = value;

		return GetAnimTime(index);
	}

	private void PlayAnim(int type)
	{
		_animation.Play(m_animationName[type]);
	}
	
	private float GetAnimTime(int type)
	{
		return _animation.GetClip(m_animationName[type]).length;
	}
}
