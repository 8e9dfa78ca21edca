/*
 * Plays the last-chance banner. Awake caches the first clip, Init activates the object, and CoPlay
 * plays the clip, yields each frame while it runs, then hides the object, so callers can wait on
 * it.
 */
using UnityEngine;
using System.Collections;

public class UIIngameLastChance : MonoBehaviour {

    AnimationClip m_clipChancePlay = null;

    public bool IsPlay
    {
        get { return GetComponent<Animation>().isPlaying; }
    }

    void Awake()
    {
        m_clipChancePlay = IngameUtility.GetClip(GetComponent<Animation>(), 0);
    }

	// Use this for initialization
    public void Init(float gameCombo, FeverSystem feverSystem)
    {
		gameObject.SetActive(true);
	}

    public IEnumerator CoPlay()
    {
        GetComponent<Animation>().Play(m_clipChancePlay.name);

        while (GetComponent<Animation>().isPlaying)
        {
            yield return null;
        }

        gameObject.SetActive(false);
	}
}
