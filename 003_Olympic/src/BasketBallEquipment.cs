/*
 * Shows the ball's equipment effects. Awake maps the touch and fly states, normal and fever, to
 * their display objects, and ChangeState hides the old state's object and shows the new one; the
 * idle states have none. BasketBall drives it through OnStart, OnTouch, OnFly, OnCollision and
 * OnGoal, and each state call picks the fever variant from the game system's IsMaxFever at that
 * moment. Separately, Update keeps feverObject matched to whether max fever holds.
 */
using UnityEngine;
using System.Collections.Generic;

[AddComponentMenu("GALNEVEX/Equipment/BasketBallEquipment")]
public class BasketBallEquipment : MonoBehaviourObject
{
	public GameObject feverObject;
	public GameObject touchShowObject;
	public GameObject feverTouchShowObject;
	public GameObject flyShowObject;
	public GameObject feverFlyShowObject;

	public ParticleSystem goalParticle;

	public AudioClip touchAudio;
	public AudioClip feverTouchAudio;
	public AudioClip flyAudio;
	public AudioClip feverFlyAudio;
	public AudioClip collisionAudio;
	
	/// <summary>
	/// Relative collision speed that OnCollision compares against.
	/// </summary>
	public float audioPlayMinimumForce = 7.0f;

	#region state

	private enum State
	{
		NONE = -1,
		IDLE,
		FEVERIDLE,
		TOUCH,
		FEVERTOUCH,
		FLY,
		FEVERFLY
	}

	#endregion state

	private bool m_isAwake = false;
	private bool m_isFever = false;

	private State m_currentState = State.NONE;

	private Dictionary<State, GameObject> m_dictStateObject = new Dictionary<State, GameObject>();

	void Awake()
	{
		// ChangeState can run Awake before Unity does, and a second pass would make Dictionary.Add
		// throw on the existing keys.
		if (m_isAwake)
			return;
		
		m_dictStateObject.Add(State.TOUCH, touchShowObject);
		m_dictStateObject.Add(State.FEVERTOUCH, feverTouchShowObject);
		m_dictStateObject.Add(State.FLY, flyShowObject);
		m_dictStateObject.Add(State.FEVERFLY, feverFlyShowObject);

		m_isAwake = true;
	}

	void Start()
	{
		UpdateFeverState(BasketBallGameSystem.Instance.IsMaxFever);
	}

	void Update()
	{
		bool isFever = BasketBallGameSystem.Instance.IsMaxFever;

		if (isFever != m_isFever)
		{
			UpdateFeverState(isFever);
		}
	}

	public void OnStart()
	{
		// Hides every display object and then enters idle. A fever object turned off here is
		// turned back on by Update on the next frame if max fever still holds.
		UpdateFeverState(false);
        SetActiveObject(touchShowObject, false);
        SetActiveObject(feverTouchShowObject, false);
        SetActiveObject(flyShowObject, false);
        SetActiveObject(feverFlyShowObject, false);

        bool isFever = BasketBallGameSystem.Instance.IsMaxFever;
        ChangeState(isFever ? State.FEVERIDLE : State.IDLE);
	}

    public void OnTouch()
    {
        bool isFever = BasketBallGameSystem.Instance.IsMaxFever;
        ChangeState(isFever ? State.FEVERTOUCH : State.TOUCH);
    }

    public void OnFly()
    {
        bool isFever = BasketBallGameSystem.Instance.IsMaxFever;
        ChangeState(isFever ? State.FEVERFLY : State.FLY);
    }

	public void OnCollision(Collision collision)
	{
		// The distance from the origin equals the magnitude of the relative velocity.
		if (Vector3.Distance(Vector3.zero, collision.relativeVelocity) >= audioPlayMinimumForce)
		{
		}
	}

    public void OnGoal()
    {
        if (goalParticle != null)
        {
            goalParticle.Play();
        }
    }

	private void UpdateFeverState(bool isFever)
	{
		m_isFever = isFever;
		SetActiveObject(feverObject, isFever);
	}

	private void ChangeState(State state)
	{
		// Repeating the current state does nothing; NONE, IDLE and FEVERIDLE have no map entry, so
		// nothing is hidden or shown for them.
		if (m_currentState == state)
			return;

		if (!m_isAwake)
			Awake();

		if (m_dictStateObject.ContainsKey(m_currentState))
            SetActiveObject(m_dictStateObject[m_currentState], false);

        if (m_dictStateObject.ContainsKey(state))
            SetActiveObject(m_dictStateObject[state], true);

		m_currentState = state;
	}

	private void SetActiveObject(GameObject gameObject, bool isActive)
	{
		if (gameObject != null)
			gameObject.SetActive(isActive);
	}

	/// <summary>
	/// Assigning parent keeps the world pose, so the prefab's local position is written back to
	/// place the object relative to this one; a name missing from the bundle yields null.
	/// </summary>
	private void LoadGameObjectFromAssetBundle(AssetBundle assetBundle, string name, out GameObject outObject)
	{
		if (assetBundle.Contains(name))
		{
			outObject = (GameObject)Instantiate(assetBundle.LoadAsset(name));

			Vector3 pos = outObject.transform.localPosition;
			outObject.transform.parent = _transform;
			outObject.transform.localPosition = pos;
		}
		else
		{
			outObject = null;
		}
	} 

	/// <summary>
	/// Yields null when the bundle has no asset of that name.
	/// </summary>
	private void LoadAudioClipFromAssetBundle(AssetBundle assetBundle, string name, out AudioClip outObject)
	{
		if (assetBundle.Contains(name))
		{
			outObject = (AudioClip)assetBundle.LoadAsset(name);
		}
		else
		{
			outObject = null;
		}
	} 
}
