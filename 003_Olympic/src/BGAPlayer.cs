/*
 * When the object starts, plays a music clip through AudioManager. If no clip is assigned, the
 * clip is loaded by name from the asset bundle's BGM set. The music can optionally be stopped when
 * the object is destroyed.
 */
using UnityEngine;

public class BGAPlayer : MonoBehaviourObject
{
	public AudioClip	bgaAudioClip;
	public string 		bgaName;
	public bool 		isLoop;
    public bool         isStopWheneSceneOut;

    private bool        m_isApplicationQuit;
	bool				m_isStart = false;
	
	void Start ()
	{
		m_isStart = true;
		
		if(null == bgaAudioClip)
		{
			if( string.IsNullOrEmpty( bgaName ) )
			{
				return;
			}
				
			bgaAudioClip = AssetBundleManager.Instance.BgmAsset.GetBgm(bgaName);
		}
		
		AudioManager.Instance.PlayAudioClip(bgaAudioClip, isLoop , false);
	}

	void Update()
	{
		// m_isStart is set at the top of Start, so this call never repeats Start once it has run,
		// even when the name was empty.
		if(!m_isStart)
			Start();
	}

	void OnDestroy()
	{
        // On quit, OnApplicationQuit runs before OnDestroy, so the flag keeps the stop call out of
        // shutdown.
        if( m_isApplicationQuit == false && isStopWheneSceneOut == true )
        {
		    AudioManager.Instance.StopBGA();
        }
	}

    void OnApplicationQuit()
    {
        m_isApplicationQuit = true;
    }
}
