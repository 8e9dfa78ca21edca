/*
 * Runs a two-step sprite effect. Awake hides the object, and each LateUpdate advances the effect.
 * When a step finishes, the first step switches it to an alpha fade eased with easeInQuad, and the
 * second resets the step counter and hides the object.
 */
using UnityEngine;

public class UIIngameCommonVerdict : MonoBehaviour
{
    protected UISprite SpriteVerdict = null;
	
    private int m_index = 0;

    private IngameUtility.UIEffectSprite<UISprite> m_uiEffect = new IngameUtility.UIEffectSprite<UISprite>();

    // Use this for initialization
    private void Awake()
    {
        SpriteVerdict = this.gameObject.GetComponent<UISprite>();
        gameObject.SetActive(false);
    }
	
    // Update is called once per frame
    private void LateUpdate()
    {
        // A true result from Update is taken as the end of the current step.
        if (m_uiEffect.Update(Time.deltaTime))
        {
            if (m_index == 0)
            {
                m_uiEffect.Clear(IngameUtility.UIEffectFinType.Scale);

                m_uiEffect.SetAlpha(1f, 0f, 1f, 1f, IngameUtility.easeInQuad);
                m_uiEffect.SetFinishType(IngameUtility.UIEffectFinType.Alpha);
                m_uiEffect.Play();

                ++m_index;
            }
            else
            {
                m_index = 0;
                this.gameObject.SetActive(false);
            }
        }
    }
}
