/*
 * Shows combo, score-up and fever indicators. Awake hides all three, and each Play method toggles
 * one object only when its visibility must change, then refreshes its label. The Is properties
 * report which objects are currently active.
 */
using UnityEngine;
using System;

public class UIIngameCombo : MonoBehaviour {
	
	public GameObject goScoreUp = null;
	public GameObject goCombo = null;
    public GameObject goFever = null;

	public UILabel LabelCombo = null;
    public UILabel LabelScoreUp = null;

    private String[] m_comboNames = null;

	public bool IsCombo
	{ 
		get { return goCombo.activeSelf; }
	}

	public bool IsScoreUp
	{
		get { return goScoreUp.activeSelf; }
	}

	public bool IsFever
	{
        get { return goFever.activeSelf; }
	}

    private AnimationClip m_clipCombo = null;
	
	// Use this for initialization
	void Awake () {
        if (GetComponent<Animation>() != null)
            m_clipCombo = IngameUtility.GetClip(GetComponent<Animation>(), 0);
        // m_comboNames comes from goCombo's own Animation and is indexed 0 to 2 by combo tier
        // below.
        IngameUtility.FindAnimNames(goCombo.GetComponent<Animation>(), ref m_comboNames);
		goCombo.SetActive(false);
		goScoreUp.SetActive(false);
        goFever.SetActive(false);
	}
	
	public void PlayCombo( int _combo, bool isShow)
	{
        if (isShow != goCombo.activeSelf)
			goCombo.SetActive(isShow);

		if ( goCombo.activeSelf )
		{
			LabelCombo.text = Convert.ToString(_combo);

            // Tiers: above 20 uses the third name, 11 to 20 the second, and up to 10 the first; a
            // combo of 15 plays m_comboNames[1].
            if (_combo > 20)
                goCombo.GetComponent<Animation>().Play(m_comboNames[2]);
            else if (_combo > 10)
                goCombo.GetComponent<Animation>().Play(m_comboNames[1]);
            else
                goCombo.GetComponent<Animation>().Play(m_comboNames[0]);
		}
	}

	public void PlayScoreUp( int _scoreUp, bool isShow)
	{
        if (isShow != goScoreUp.activeSelf)
			goScoreUp.SetActive(isShow);

		// Because activeSelf is read after the toggle, a hidden indicator skips the label update.
		if ( goScoreUp.activeSelf )
		{
			LabelScoreUp.text = Convert.ToString(_scoreUp);
		}
	}

	public void PlayFever( bool isShow )
	{
        if (isShow != goFever.activeSelf)
			goFever.SetActive(isShow);
	}
	
}
