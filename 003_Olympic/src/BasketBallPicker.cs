/*
 * Turns a touch drag into a basketball throw. A press in the lower half of the screen that is not
 * on a GUI sound button grabs the manager's next ball. While held, the ball follows the finger at
 * its original viewport depth. On release it is either let go or thrown with a force built from
 * the drag vector. m_isThrew is true only for the frame in which a throw happened, because
 * LateUpdate clears it first.
 */
using UnityEngine;

public class BasketBallPicker : MonoBehaviourObject 
{
	public BasketBallManager basketBallManager;
	public Camera gameCamera;
	public Camera uiCamera;

	public AudioClip audioShotSound;
	
	BasketBall m_ball;
	float m_ballDistance;
	bool m_isThrew;
	
	public bool IsPicking { get { return null != m_ball ;  } }
	public bool IsThrew { get { return m_isThrew; } }
	
	float 	minDragDistance = 0.05f;
	float ball_max_height = 10f;

	Vector3 minForce = new Vector3(2000f, 750f, -280f);
	Vector3 maxForce = new Vector3(-2000f, 950f, -330f);

	void Awake()
	{
		if(null == gameCamera )
		{
			gameCamera = Camera.main;
		}
	}
	// Update is called once per frame
	void LateUpdate () 
	{
		if(BasketBallGameSystem.Instance.IsPlaying)
		{
			m_isThrew = false;
			if(InputHelper.IsPressed)
			{
				StartPick(InputHelper.TouchPos);
			}
			
			UpdatePickObject();
		}
		else
		{
			UnPick();
		}
	}
	
	void StartPick(Vector3 pos)
	{
		if(IsPicking)
			return;

		float height = Screen.height;

		float py = pos.y / height;
		// py is the touch height as a share of screen height, so a touch at y 700 on a 1000-pixel
		// screen gives 0.7.
		if(0.5f < py) // UI영역에서의 터치는 무시
			return;

		if(IngameUtility.RaycastAllComponent2D<UIPlaySound>(uiCamera.ScreenPointToRay(pos), 10000, 1<<LayerMask.NameToLayer("GUI")))
			return;

		BasketBall nextBall = basketBallManager.NextBasketBall;
		if(null != nextBall)
		{
			m_ball = nextBall;
			m_ball.CatchBall();
			// The viewport point's distance from the origin is kept as the z depth used to map the
			// finger back into the world while dragging.
			m_ballDistance = Vector3.Distance(Vector3.zero,gameCamera.WorldToViewportPoint(m_ball._position));
		}
	}

	void StopPick()
	{
		Vector3 drag_v3d = DragHelper.LastDragVector01;

		// drag 사이즈가 작으면 조준만 하고 던지지 않는다.
		if(Vector3.Distance(drag_v3d, Vector3.zero) < minDragDistance)
		{
			m_ball.UnCatchBall();
			m_ball = null;
			return;
		}

		Vector3 ball_force = new Vector3();
		// With drag (0.5, 0.5): z = -330 + 0.5 * -330 = -495, and y = 200 * 0.5 + 750 = 850.
		ball_force.z = maxForce.z + drag_v3d.x * maxForce.z;
		ball_force.y =  (maxForce.y - minForce.y) * drag_v3d.y + minForce.y;

		// Squaring x while keeping its sign makes small sideways drags weaker; x 0.5 becomes 0.25,
		// so force x = -4000 * 0.75 + 2000 = -1000.
		drag_v3d.x = drag_v3d.x > 0 ?  drag_v3d.x * drag_v3d.x : -(drag_v3d.x * drag_v3d.x);
		ball_force.x = (maxForce.x - minForce.x) * (drag_v3d.x+ 0.5f) + minForce.x;

		AudioManager.Instance.PlayAudioClip(audioShotSound);
		m_ball.ThrowBall(ball_force);
		m_ball = null;
		m_isThrew = true;
	}


	void UpdatePickObject()
	{
		if(false == IsPicking)
			return;
		if(false == InputHelper.IsPress)
		{
			StopPick();
			return;
		}

		if(InputHelper.IsPress)
		{
			Vector3 touchPos = InputHelper.TouchPos;
			
			Vector3 pos = new Vector3(touchPos.x,touchPos.y, m_ballDistance);
			pos = gameCamera.ScreenToWorldPoint(pos);
			// Caps the held ball's world height at ball_max_height, so the finger cannot lift it
			// higher.
			pos.y = Mathf.Min(pos.y , ball_max_height);
			m_ball._position = pos;
		}
	}

	public void UnPick()
	{
		m_ball = null;
	}
}
