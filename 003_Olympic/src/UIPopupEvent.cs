using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Dispatcher that maps event names to NGUI EventDelegate lists. A single shared value slot carries
/// the argument for typed callbacks.
/// </summary>
public class UIPopupEvent
{
	/// <summary>
	/// Holds the value from the last Execute(string, object) call. Add&lt;T&gt; callbacks read it
	/// when they run, so a plain Execute hands them whatever value was set before.
	/// </summary>
	object m_value;

	// Key : 이벤트명, Value : 델리게이트 리스트
	Dictionary< string, List<EventDelegate> > m_dictEventDelegate = new Dictionary<string, List<EventDelegate> >();

    /// <summary>
    /// 이벤트타입 등록
    /// </summary>
    /// <param name="_eventType"></param>
	public void RegisterEvent( string _eventType )
	{
		// 이벤트명 없을 경우 리스트 생성하여 mapping
		if( m_dictEventDelegate.ContainsKey( _eventType ) == true )
		{
			// Registering a name that already exists keeps its list and callbacks as they are.
			return;
		}

		m_dictEventDelegate.Add( _eventType, new List<EventDelegate>() );
	}

    /// <summary>
    /// 이벤트 콜백 제거
    /// </summary>
    /// <param name="_eventType"></param>
    /// <param name="_eventDelegate"></param>
    public void Remove( string _eventType, EventDelegate _eventDelegate )
    {
        if ( m_dictEventDelegate.ContainsKey( _eventType ) == false )
        {
            return;
        }

        EventDelegate.Remove( m_dictEventDelegate[ _eventType ], _eventDelegate );
    }

    /// <summary>
    /// 이벤트 타입 삭제
    /// </summary>
    /// <param name="_eventType"></param>
    public void Clear( string _eventType )
    {
        if ( m_dictEventDelegate.ContainsKey( _eventType ) == false )
        {
            return;
        }

        // Each delegate is cleared before the list itself is emptied.
        foreach ( var e in m_dictEventDelegate[ _eventType ] )
        {
            e.Clear();
        }

        m_dictEventDelegate[ _eventType ].Clear();
    }

    /// <summary>
    /// 이벤트 모두 삭제
    /// </summary>
    public void Clear()
    {
        // Clear(e) only empties the lists and never changes the dictionary's keys, so the keys can
        // be enumerated while it runs.
        foreach ( var e in m_dictEventDelegate.Keys )
        {
            Clear( e );
        }

        m_dictEventDelegate.Clear();
    }

    /// <summary>
    /// 이벤트 함수 등록
    /// </summary>
    /// <param name="_eventType"></param>
    /// <param name="_callback"></param>
    /// <param name="_isOneShot"></param>
    /// <returns></returns>
	public EventDelegate Add( string _eventType, Action _callback, bool _isOneShot = true )
	{
		RegisterEvent( _eventType );
		
		// The callback is wrapped in a new lambda, so Remove needs the returned EventDelegate, not
		// _callback.
		return EventDelegate.Add( m_dictEventDelegate[ _eventType ], () => { _callback(); }, _isOneShot );
	}

    /// <summary>
    /// 이벤트 호출
    /// </summary>
    /// <param name="_eventType"></param>
	public void Execute( string _eventType )
	{
		if( m_dictEventDelegate.ContainsKey( _eventType ) == false )
		{
			return;
		}

		EventDelegate.Execute( m_dictEventDelegate[ _eventType ] );
	}

    /// <summary>
    /// parameter 있는 이벤트 함수 등록
    /// </summary>
    /// <typeparam name="T"></typeparam>
    /// <param name="_eventType"></param>
    /// <param name="_callback"></param>
    /// <param name="_isOneShot"></param>
    /// <returns></returns>
	public EventDelegate Add<T>( string _eventType, Action< T > _callback, bool _isOneShot = true )
	{
		RegisterEvent( _eventType );

		// The cast runs only when the event fires. A stored value of another type throws, and so
		// does null when T is a value type.
		return EventDelegate.Add( m_dictEventDelegate[ _eventType ], () => { _callback( ( T )m_value ); }, _isOneShot );
	}

    /// <summary>
    /// parameter 있는 이벤트 호출
    /// </summary>
    /// <param name="_eventType"></param>
    /// <param name="_value"></param>
	public void Execute( string _eventType, object _value )
	{
		if( m_dictEventDelegate.ContainsKey( _eventType ) == false )
		{
			return;
		}

		// Set before executing so every callback in the list reads this value; it stays set after
		// the call returns.
		m_value = _value;
		EventDelegate.Execute( m_dictEventDelegate[ _eventType ] );
	}
}
