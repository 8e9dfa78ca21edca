/*
 * Shows a character profile with a level label and a skill text bubble. Awake finds the widgets by
 * child name, and LateUpdate runs a two-step sprite effect that fades and then hides the skill
 * bubble. Play resets the level to "0" and hides the bubble.
 */
using UnityEngine;

public class UIIngameProfile : MonoBehaviour
{
    protected UITexture texImage = null;
    protected UISprite spriteLevelBg = null;
    protected UILabel labelLevel = null;

    protected UISprite spriteSkillBg = null;
    protected UILabel labelSkill = null;

    private Vector3 m_lastSkillPos = Vector3.zero;

    private int m_effectIndex = 0;

    private IngameUtility.UIEffectSprite<UISprite> m_uiEffect = new IngameUtility.UIEffectSprite<UISprite>();

    private void Awake()
    {
        IngameUtility.FindComponent<UITexture>(this.gameObject, ref texImage, "TextureCharacter");

        IngameUtility.FindComponent<UISprite>(this.gameObject, ref spriteLevelBg, "SpriteLevel");
        IngameUtility.FindComponent<UISprite>(this.gameObject, ref spriteSkillBg, "SpriteSkillTxtBg");

        // The labels are looked up under their background sprites, so those two lookups must come
        // first.
        IngameUtility.FindComponent<UILabel>(spriteLevelBg.gameObject, ref labelLevel, "Label");
        IngameUtility.FindComponent<UILabel>(spriteSkillBg.gameObject, ref labelSkill, "Label");

        m_lastSkillPos = spriteSkillBg.transform.localPosition;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        if (m_uiEffect.Update(Time.deltaTime))
        {
            // When the first step ends, the effect switches to an alpha fade eased with
            // easeInQuint; when the second step ends, the skill bubble is hidden.
            if (m_effectIndex == 0)
            {
                m_uiEffect.Clear(IngameUtility.UIEffectFinType.Scale);

                m_uiEffect.SetAlpha(1f, 0f, 1f, 0.25f, IngameUtility.easeInQuint);
                m_uiEffect.SetFinishType(IngameUtility.UIEffectFinType.Alpha);
                m_uiEffect.Play();

                ++m_effectIndex;
            }
            else
            {
                this.spriteSkillBg.gameObject.SetActive(false);
            }
        }
    }

    public void Play()
    {
        labelLevel.text = "0";
        spriteSkillBg.gameObject.SetActive(false);
    }
}
