/*
 * Keeps a single NoticeManager for the whole run, either found in the scene or created on first
 * access, and stores the next-state callback passed to PlayPanelNotice.
 */
using System;
using UnityEngine;

public class NoticeManager : MonoBehaviourObject
{
	public static NoticeManager Instance
	{
		get
		{
			if ( m_instance == null )
			{
				m_instance = FindObjectOfType( typeof( NoticeManager ) ) as NoticeManager;
				
				if ( m_instance == null )
				{
					var obj													= new GameObject( "_NoticeManager" );
					// DontDestroyOnLoad keeps the created object alive across scene loads, so
					// later Instance calls reuse it instead of creating another one.
					DontDestroyOnLoad( obj );

					m_instance												= obj.AddComponent< NoticeManager >();
				}
			}
			
			return m_instance;
		}
	}

	public void PlayPanelNotice( Action _nextState )
	{
		if ( m_nextState != _nextState )
		{
			m_nextState = _nextState;
		}
	}

	private Action			m_nextState					= null;	

	private static NoticeManager	m_instance				= null;
}
