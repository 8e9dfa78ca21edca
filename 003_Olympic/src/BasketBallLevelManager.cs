/*
 * Singleton holding the basketball level's movement-start quarter and move speed, read from the
 * level table. Init calls Awake itself when Unity has not yet done so, so Instance is set before
 * values load.
 */
using UnityEngine;

using BaseCommon;

public class BasketBallLevelManager : MonoBehaviourObject {
	private int m_moveStartQuarter = 0;
	private float m_moveSpeed = 0.0f;
	private bool m_isAwake = false;

	private static BasketBallLevelManager m_instance;

	public static BasketBallLevelManager Instance {
		get {
			return m_instance;
		}
	}

	public int MoveStartQuarter {
		get { 
			return m_moveStartQuarter;
		}
	}

	public float MoveSpeed {
		get {
			return m_moveSpeed;
		}
	}

	void Awake() {
		m_isAwake = true;
		m_instance = this;
	}

	public void Init(int _gameLevel) {
		if( !m_isAwake ) {
			Awake();
		}

		BasketballLevelTable table = TableManager.Instance.BasketballLevel;
		BaseBasketball _baseBasketball = table.GetBaseBasketball(_gameLevel);
		m_moveStartQuarter = _baseBasketball.MoveStartQuarter;
		m_moveSpeed = _baseBasketball.MoveSpeed;
	}
}
