/*
 * Drives a fever gauge sprite and its fever animations. Play eases the sprite fill toward the
 * given gauge and switches animation only when the max-fever flag changes. Awake collects the
 * animation names that are used by index later.
 */
using UnityEngine;

public class UIIngameChanceGauge : MonoBehaviour
{
	public UISprite SpriteGuage = null;

    private Animation feverAnimation = null;
    private string[] names;

    private float m_fLastFeverGauge = 0f;

    private bool m_isEnable = false;
    public bool IsEnable { get { return m_isEnable; } }

    private bool isFever = false;

    private IngameUtility.LinearValue m_linearGauge = new IngameUtility.LinearValue();

    private void Awake()
    {
        feverAnimation = this.gameObject.GetComponent<Animation>();
        IngameUtility.FindAnimNames(feverAnimation, ref names);

        m_fLastFeverGauge = 0f;
        SpriteGuage.fillAmount = 0f;
    }

    public void Play(int fever, float gauge, bool isMaxFever)
    {
        // m_fLastFeverGauge holds the eased value, not the requested one, so while the fill is
        // still catching up this test stays true and each call advances it by one more frame.
        if (gauge != m_fLastFeverGauge)
        {
            UpdateGauge(gauge);
        }

        if (feverAnimation != null)
        {
            // Comparing against isFever restarts animations only on a change; a first call with
            // false plays nothing because isFever starts false.
            if (isMaxFever != isFever)
            {
                isFever = isMaxFever;

                if (isMaxFever)
                {
                    feverAnimation.Stop();
                    // Entering max fever plays the second collected clip and queues the third, so
                    // names needs at least three entries.
                    feverAnimation.Play(names[1]);
                    feverAnimation.PlayQueued(names[2]);
                }
                else
                {
                    feverAnimation.Stop();
                    feverAnimation.Play(names[0]);
                }
            }
        }
    }

    private void UpdateGauge(float gauge)
    {
        m_linearGauge.Play(gauge, 2.5f, false);
        m_linearGauge.Update(Time.deltaTime);
        SpriteGuage.fillAmount = m_linearGauge.Value;
        m_fLastFeverGauge = m_linearGauge.Value;
    }

    public void SetEnable(bool isEnable)
    {
        m_isEnable = isEnable;
        gameObject.SetActive(m_isEnable);
    }
}
