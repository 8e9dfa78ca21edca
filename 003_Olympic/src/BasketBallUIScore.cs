/*
 * Shows the score pop-up used by BasketBallUI, with a combo layer and a clean-shot layer. A clean
 * shot shows GoCleanShot, plays the clean animation and restarts the particle effect. All three
 * IgnoreScaleTimeAnimation players are stopped and re-initialised to real time on each Play, then
 * advanced in LateUpdate. The end of the score animation hides the object. Init must run before
 * Play, since Play reads the stored game system.
 */
using UnityEngine;

public class BasketBallUIScore : MonoBehaviour 
{
	public UILabel LabelScore;
	public UILabel LabelCombo;
	public GameObject GoCombo;
    public GameObject GoCleanShot;

    public Animation AnimateObjectScore;
    public Animation AnimateObjectCombo;
    public Animation AnimateObjectClean;

    public ParticleSystem PtcsCleanShot;

    GameSystemBase m_gameSystemBase;

    string[] m_animateNamesScore;
    string[] m_animateNamesCombo;
    string[] m_animateNamesClean;

    IgnoreScaleTimeAnimation m_animationScore = new IgnoreScaleTimeAnimation();
    IgnoreScaleTimeAnimation m_animationCombo = new IgnoreScaleTimeAnimation();
    IgnoreScaleTimeAnimation m_animationClean = new IgnoreScaleTimeAnimation();

    void Awake()
    {
        IngameUtility.FindAnimNames(AnimateObjectScore, ref m_animateNamesScore);
        IngameUtility.FindAnimNames(AnimateObjectCombo, ref m_animateNamesCombo);
        IngameUtility.FindAnimNames(AnimateObjectClean, ref m_animateNamesClean);
    }

    public void Init(GameSystemBase _gameSystemBase)
    {
        m_gameSystemBase = _gameSystemBase;
        gameObject.SetActive(false);
    }
    public void Play(Vector3 pos, float score, bool isCleanShot)
    {
        m_animationScore.Stop();
        m_animationCombo.Stop();
        m_animationClean.Stop();

        GoCombo.SetActive(false);

        if (!gameObject.activeSelf)
            gameObject.SetActive(true);

        m_animationScore.Init(Time.realtimeSinceStartup);
        m_animationCombo.Init(Time.realtimeSinceStartup);
        m_animationClean.Init(Time.realtimeSinceStartup);

        bool isCombo = m_gameSystemBase.Combo > 1;
        // GoCleanShot is set every time, so a shot that is not clean hides a clean-shot layer left
        // over from the last one.
        GoCleanShot.SetActive(isCleanShot);

        if (isCleanShot)
        {
            // Clean clip index 0 goes with a combo and index 1 without one.
            PlayAnimClean( isCombo ? 0 : 1);
            PtcsCleanShot.Stop();
            PtcsCleanShot.Play();
        }
        
        if (isCombo)
        {
            // Tier rises every five combos; combo 7 gives (7 - 1) / 5 = 1.
            int _index = (m_gameSystemBase.Combo - 1) / 5;
            PlayAnimScore(_index, isCleanShot);
            PlayAnimCombo(_index);
            
            LabelCombo.text = m_gameSystemBase.Combo.ToString();
            GoCombo.SetActive(true);
        }
        else
        {
            // Max fever passes the last index here, which PlayAnimScore's clamp lowers to the
            // second-to-last clip unless the shot is clean.
            PlayAnimScore(m_gameSystemBase.IsMaxFever ? m_animateNamesScore.Length - 1 : 0, isCleanShot);   
        }

        LabelScore.text = string.Format("{0:n0}", score);
       
        // Maps the world point to the screen through the main camera, then onto the 2D UI camera
        // plane.
        pos = IngameUtility.GetXY(IngameUtility.Convert3Dto2D(pos, m_gameSystemBase.MainCamera));
        this.transform.position = IngameUtility.Convert2Dto3D(pos, m_gameSystemBase.UiCamera2D, 0f);

        m_animationScore.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
        m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
        m_animationClean.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);

        // Only the score animation carries the stop event, so its length decides when the pop-up
        // disappears.
        m_animationScore.AddEvent_Stop(OnStop);
    }

    void LateUpdate()
    {
        m_animationScore.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
        m_animationCombo.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
        m_animationClean.Update(Time.realtimeSinceStartup, Time.deltaTime, Time.timeScale);
    }

    void PlayAnimScore(int _index, bool isCleanShot)
    {
        // The last score clip is reserved for clean shots: other indices clamp to 0..Length-2, and
        // a clean shot always takes Length-1; with 4 clips, index 5 plays clip 2 and a clean shot
        // plays clip 3.
        _index = Mathf.Clamp(_index, 0, m_animateNamesScore.Length - 2);
        if (isCleanShot)
            _index = m_animateNamesScore.Length - 1;

        m_animationScore.Play(AnimateObjectScore, m_animateNamesScore[_index], false);
    }

    void PlayAnimCombo(int _index)
    {
        _index = Mathf.Clamp(_index, 0, m_animateNamesCombo.Length - 1);
        m_animationCombo.Play(AnimateObjectCombo, m_animateNamesCombo[_index], false);
    }
    void PlayAnimClean(int _index)
    {
        _index = Mathf.Clamp(_index, 0, m_animateNamesClean.Length - 1);
        m_animationClean.Play(AnimateObjectClean, m_animateNamesClean[_index], false);
    }

    void OnStop()
    {
        gameObject.SetActive(false);
    }
}
