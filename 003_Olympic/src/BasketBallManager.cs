/*
 * Cycles a fixed pool of child BasketBall objects through a queue so that one ball at a time is
 * held in front of the camera. Update hands out the next ball once the game's current time reaches
 * m_nextBallTime, and NextBall releases the held ball and schedules the next one after a delay
 * chosen by the current fever level. A dequeued ball is enqueued again at once, so the queue
 * always holds every ball. That lets IsAllProcessed and AllClear inspect all balls, including
 * those still in flight.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BasketBallManager : MonoBehaviour 
{
	public BasketBallCamera basketBallCamera;

	Queue<BasketBall> m_qBasketBalls;

	BasketBall m_nextBall;
	public BasketBall NextBasketBall	{ get { return m_nextBall; } }

	float m_nextBallTime;

	Vector3 defaultPosition = new Vector3(0f, -5.3f, 6.1f);
	Vector3 addPosition = new Vector3(0f, 2f, 5f);


	void Awake()
	{
		m_qBasketBalls = new Queue<BasketBall>();
		BasketBall[] balls = GetComponentsInChildren<BasketBall>();
		for(int i =0 ; i < balls.Length; ++i)
		{
			m_qBasketBalls.Enqueue(balls[i]);
			balls[i].StopObject();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Stops handing out balls for any state whose ordinal is at or past Finish, so later
		// states count too.
		if((int)GameBase.GameState.Finish <= (int)BasketBallGameSystem.Instance.CurrentGameState)
			return;

		if(null == m_nextBall)
			UpdateNextBall();
	}

	void UpdateNextBall()
	{
		if(null == m_nextBall)
		{
			// m_qBasketBalls를 Update함 
			if(null != basketBallCamera)
			{
				if(BasketBallGameSystem.Instance.CurrentTime >= m_nextBallTime)
				{
					m_nextBall = m_qBasketBalls.Dequeue();
					m_nextBall.transform.parent = basketBallCamera.transform;
					// The ball starts at the camera position minus addPosition; a camera at (0, 5,
					// 10) puts it at (0, 3, 5).
					m_nextBall.StartObject(basketBallCamera.transform.position - addPosition);

                    if (onEventNextBall != null)
                        onEventNextBall();

		            m_qBasketBalls.Enqueue(m_nextBall);
				}
			}
		}
	}

	public void NextBall()
	{
		m_nextBall.ReturnToParent();
		m_nextBall = null;

		// The delay is looked up by fever index, so a higher fever can shorten or lengthen the
		// wait before the next ball.
		m_nextBallTime = BasketBallGameSystem.Instance.CurrentTime + BasketBallDefine.nextBallDelayTime[BasketBallGameSystem.Instance.CurrentFever];
	}

    System.Action onEventNextBall = null;
    public void AddEvent_NextBall(System.Action _onAction)
    {
        onEventNextBall += _onAction;
    }

	public bool IsAllProcessed
	{
		get
		{
			foreach(var ball in m_qBasketBalls)
			{
				if(ball.IsThrowing && !ball.IsProcessed)
					return false;
			}

			return true;
		}
	}

	public void AllClear()
	{
		if(0 == m_qBasketBalls.Count)
			return;

		var balls = m_qBasketBalls.ToArray();
		for(int i = 0; i < balls.Length;++i)
		{
			if(m_nextBall != balls[i])
				balls[i].StopObject();
		}
	}
}
