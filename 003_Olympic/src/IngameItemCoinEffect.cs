/*
 * Animates a coin that records its local pose in Awake, wobbles while idle, and rises and spins
 * before hiding when hit. Play restores the recorded pose and starts a looping timer that drives
 * the idle wobble. Hit restarts the timer as a one-shot and sets isCollision, which switches
 * DoUpdate to the pickup animation until the timer reports it is finished.
 */
using UnityEngine;


public class IngameItemCoinEffect : IngameItemCoin
{
    protected Quaternion m_rotation;
    protected Vector3 m_scale;
    protected Vector3 m_position;

    protected bool isCollision = false;
    protected IngameUtility.Timer m_timer = new IngameUtility.Timer();

	// Use this for initialization
	void Awake () 
	{
		m_rotation = transform.localRotation;
        m_position = transform.localPosition;
        m_scale = transform.localScale;
	}
	
    protected override void DoUpdate()
	{
		if(false == this._gameObject.activeSelf)
            return;
		
		if (isCollision)
		{
			if (m_timer.Update(Time.deltaTime))
			{
				m_timer.Stop();
				isCollision = false;
				transform.localPosition = m_position;
				transform.localRotation = m_rotation;
				Stop();
			}
			else
			{
				// The coin rises up to 2 units on easeOutQuart while spinning about Y at 8π
				// radians per second, which is four full turns a second.
				transform.localPosition = m_position + Vector3.up * (IngameUtility.easeOutQuart(0, 1, m_timer.Value01) * 2);
				transform.localRotation *= Quaternion.AngleAxis(Time.deltaTime * Mathf.PI * 8 * Mathf.Rad2Deg, Vector3.up);
			}
		}
		else
		{
			m_timer.Update(Time.deltaTime);
			// Swings up to 15 degrees either side of the recorded rotation, following the sine of
			// the timer value.
			transform.localRotation = m_rotation * Quaternion.AngleAxis(15 * Mathf.Sin(m_timer.Value), Vector3.up);
		}

	}

	public override void Play()
	{
        transform.localRotation = m_rotation;
        transform.localPosition = m_position;
        transform.localScale = m_scale;
        m_timer.Play(0, Mathf.PI * 2, Mathf.PI, true);
        _gameObject.SetActive(true);
	}
	
    public override void Stop()
	{
		_gameObject.SetActive(false);
	}



    public override void Hit()
    {
        // Stops a second contact during the pickup animation from awarding another coin.
        if (isCollision)
            return;
        gameSystemInstance.AddCoin();
        m_timer.Play(0,Mathf.PI, Mathf.PI * 2, false);
        isCollision = true;
    }
}
