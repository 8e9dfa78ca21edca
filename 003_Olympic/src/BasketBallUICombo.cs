/*
 * Shows a score pop-up at a world position, adding a combo count and a combo animation when the
 * game system's Combo is above 1. Animations run through IgnoreScaleTimeAnimation, which is fed
 * real time and the time scale. LateUpdate advances them each frame, and the end of the score
 * animation hides the object. Init must be called before Play, since Play reads the game system
 * that Init stores.
 */
using UnityEngine;

public class BasketBallUICombo : MonoBehaviour 
{
	public UILabel LabelScore;
	public UILabel LabelCombo;
	public GameObject GoCombo;

    public Animation AnimateObjectScore;
    public Animation AnimateObjectCombo;

    GameSystemBase m_gameSystemBase;

    string[] m_animateNamesScore;
    string[] m_animateNamesCombo;

    IgnoreScaleTimeAnimation m_animationScore = new IgnoreScaleTimeAnimation();
    IgnoreScaleTimeAnimation m_animationCombo = new IgnoreScaleTimeAnimation();

    void Awake()
    {
        IngameUtility.FindAnimNames(AnimateObjectScore, ref m_animateNamesScore);
        IngameUtility.FindAnimNames(AnimateObjectCombo, ref m_animateNamesCombo);
    }

    public void Init(GameSystemBase _gameSystemBase)
    {
        m_gameSystemBase = _gameSystemBase;
        gameObject.SetActive(false);
    }
    public void Play(Vector3 pos, float score)
    {
        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        m_animationScore.Stop();
        m_animationCombo.Stop();
        GoCombo.SetActive(false);

        m_animationScore.Init(Time.realtimeSinceStartup);
        m_animationCombo.Init(Time.realtimeSinceStartup);
        
        bool isCombo = m_gameSystemBase.Combo > 1;
        if (isCombo)
        {
            // The animation tier rises every five combos: combo 2 to 5 gives index 0 and 6 to 10
            // gives 1, and higher tiers are clamped to the last clip by PlayAnimScore and
            // PlayAnimCombo.
            int _index = (m_gameSystemBase.Combo - 1) / 5;
            PlayAnimScore(_index);
            PlayAnimCombo(_index);
            
            LabelCombo.text = m_gameSystemBase.Combo.ToString();
            GoCombo.SetActive(true);
        }
        else
        {
            // Without a combo, max fever selects the last score clip and any other fever the
            // first.
            PlayAnimScore(m_gameSystemBase.IsMaxFever ? m_animateNamesScore.Length - 1 : 0);   
        }

        LabelScore.text = string.Format("{0:n0}", score);
       
        // Projects the world point through the main camera to screen space, then places this
        // object at that point on the 2D UI camera.
        pos = IngameUtility.GetXY(IngameUtility.Convert3Dto2D(pos, m_gameSystemBase.MainCamera));
        this.transform.position = IngameUtility.Convert2Dto3D(pos, m_gameSystemBase.UiCamera2D, 0f);

        // Advances the freshly started animations once right away instead of waiting for the next
        // LateUpdate.
        m_animationScore.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
        m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);

        // OnStop, registered on the score animation only, hides the object when that animation
        // ends.
        m_animationScore.AddEvent_Stop(OnStop);
    }

    void LateUpdate()
    {
        m_animationScore.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
        m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
    }

    void PlayAnimScore(int _index)
    {
        _index = Mathf.Clamp(_index, 0, m_animateNamesScore.Length - 1);
        m_animationScore.Play(AnimateObjectScore, m_animateNamesScore[_index], false);
    }

    void PlayAnimCombo(int _index)
    {
        _index = Mathf.Clamp(_index, 0, m_animateNamesCombo.Length - 1);
        m_animationCombo.Play(AnimateObjectCombo, m_animateNamesCombo[_index], false);
    }

    void OnStop()
    {
        gameObject.SetActive(false);
    }
}
