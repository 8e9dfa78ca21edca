/*
 * Runs a queue of steps, each holding an optional start action, an optional finish action and a
 * text. Add enqueues a step, and each Next dequeues one and runs its start action. When Next finds
 * the queue empty, it runs the current step's finish action, clears Current and fires
 * onFinishState.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// 특정 상황에서 내가 원하는 명령을 실행하고 싶을떄
/// </summary>
public class StateInformation
{
	public class Information
	{
		public Action start;
		public Action finish;
		
		public string text;
		
		public Information(Action start, Action finish, string text)
		{
			this.start = start;
			this.finish = finish;
			
			this.text = text;
		}
		
		public void Play()
		{
			if (start != null)
			{
				start();
			}
		}
		
		public void Stop()
		{
			if (finish != null)
			{
				finish();
			}
		}
	}

	Queue<Information> m_qStates = new Queue<Information>();
	Information m_currentState;

	/// <summary>
	/// 끝났을때 실행될 명령어
	/// </summary>
	public Action onFinishState; 
	
	public Information Current
	{
		get
		{
			return m_currentState;
		}
	}

	/// <summary>
	/// 명령어 추가하기 
	/// </summary> 
	public void Add(Action start, Action finish, string text)
	{
		m_qStates.Enqueue(new Information(start, finish, text));
	}

	/// <summary>
	/// 초기화
	/// </summary> 
	public void Clear()
	{
		// Only the queue is emptied; Current keeps its step.
		m_qStates.Clear();
	}
	
	public void Next()
	{
		if (m_qStates.Count == 0)
		{
			if (m_currentState != null)
			{
				m_currentState.Stop();
			}
			m_currentState = null;
			
			if (onFinishState != null)
			{
				onFinishState();
			}

			return;
		}

		// The previous step's finish action is not run here. A finish action runs only for the
		// step that is current when the queue runs empty.
		m_currentState = m_qStates.Dequeue();
		m_currentState.Play();	
	}

	/// <summary>
	/// 현재 명령어 시작하기
	/// </summary> 
	public void Play()
	{
		if (m_currentState != null)
		{
			m_currentState.Play();
		}
	}
}
