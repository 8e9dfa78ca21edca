using UnityEngine;

/// <summary>
/// Base class that caches the GameObject, Transform and component lookups on first access, so later
/// reads skip repeated engine calls.
/// </summary>
public class MonoBehaviourObject : MonoBehaviour
{
    //======================================================================
    //! 랜더 헬퍼 객체 변수

    /// <summary>
    /// 게임 오브젝트 변수
    /// </summary>
    private GameObject m_gameObject = null;

    /// <summary>
    /// 트랜스 폼 변수
    /// </summary>
    private Transform m_transform = null;

    /// <summary>
    /// 리지드 바디 변수
    /// </summary>
    private Rigidbody m_rigidbody = null;

    /// <summary>
    /// 콜라이더 변수
    /// </summary>
    private Collider m_collider = null;


    /// <summary>
    /// Animation 변수
    /// </summary>
    private Animation m_animtaion = null;


    //======================================================================
    //! 랜더 헬퍼 객체 유틸 프로퍼티

    /// <summary>
    /// 랜더 헬퍼 객체
    /// </summary>
    public GameObject _gameObject
    {
        get
        {
            // Unity overloads == so that a destroyed object compares equal to null. A stale cache
            // entry is therefore fetched again rather than returned.
            if (m_gameObject == null)
            {
                m_gameObject = gameObject;
            }

            return m_gameObject;
        }
    }


    /// <summary>
    /// 랜더 헬퍼 객체
    /// </summary>
    public Transform _transform
    {
        get
        {
            if (m_transform == null)
            {
                m_transform = transform;
            }

            return m_transform;
        }
    }


    /// <summary>
    /// 리지드바디 헬퍼 객체
    /// </summary>
    public Rigidbody _rigidbody
    {
        get
        {
            if (m_rigidbody == null)
            {
                // GetComponent returns null when no Rigidbody is attached. The lookup is then
                // repeated on every access until one exists.
                m_rigidbody = GetComponent<Rigidbody>();
            }

            return m_rigidbody;
        }
    }


    /// <summary>
    /// 콜라이더 헬퍼 객체
    /// </summary>
    public Collider _collider
    {
        get
        {
            if (m_collider == null)
            {
                m_collider = GetComponent<Collider>();
            }

            return m_collider;
        }
    }


    /// <summary>
    /// 포지션 유틸 프로퍼티
    /// </summary>
    public Vector3 _position
    {
        get
        {
            return _transform.position;
        }

        set
        {
            _transform.position = value;
        }
    }


    /// <summary>
    /// 로컬 포지션 유틸 프로퍼티
    /// </summary>
    public Vector3 _localPosition
    {
        get
        {
            return _transform.localPosition;
        }

        set
        {
            _transform.localPosition = value;
        }
    }


    /// <summary>
    /// 로테이션 유틸 프로퍼티
    /// </summary>
    public Quaternion _rotation
    {
        get
        {
            return _transform.rotation;
        }

        set
        {
            _transform.rotation = value;
        }
    }


    /// <summary>
    /// 로컬 로테이션 유틸 프로퍼티
    /// </summary>
    public Quaternion _localRotation
    {
        get
        {
            return _transform.localRotation;
        }

        set
        {
            _transform.localRotation = value;
        }
    }


    /// <summary>
    /// 부모 오브젝트 객체
    /// </summary>
    public Transform _parent
    {
        get
        {
            return _transform.parent;
        }

        set
        {
            _transform.parent = value;
        }
    }

    /// <summary>
    /// 애니메이션 유틸 프로퍼티
    /// </summary>
    public Animation _animation
    {
        get
        {
            if (m_animtaion == null)
            {
                m_animtaion = GetComponent<Animation>();
            }

            return m_animtaion;
        }
    }


    /// <summary>
    /// GameObject의 activeSelf
    /// </summary>
    public bool _activeSelf
    {
        get
        {
            return _gameObject.activeSelf;
        }
    }


    /// <summary>
    /// GameObject의 activeInHierarchy
    /// </summary>
    public bool _activeInHierarchy
    {
        get
        {
            return _gameObject.activeInHierarchy;
        }
    }


    /// <summary>
    /// GameObject의 오브젝트 활성화
    /// </summary>
    public void SetActive(bool state)
    {
        // Deactivating the object stops this component's Update and calls OnDisable on it and on
        // every component of the object.
        _gameObject.SetActive(state);
    }
}
