using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 팝업 저장소.
/// </summary>
public class UIPopupStorage : MonoBehaviourObject
{
    /// <summary>
    /// 팝업 리소스.
    /// </summary>
    private UIPopupResource m_popupResource = null;

    /// <summary>
    /// 팝업 리스트.
    /// </summary>
    private List<UIPopupPanel> m_listPopupPanel = new List<UIPopupPanel>();

    /// <summary>
    /// 생성자.
    /// </summary>
    public UIPopupStorage()
        : base()
    {
    }

    /// <summary>
    /// 초기화 함수.
    /// </summary>
    void Awake()
    {
        // UIPopupResource is added in Awake so it exists before Init or any Pop call.
        m_popupResource = _gameObject.AddComponent<UIPopupResource>();
    }

    /// <summary>
    /// 초기화 메서드.
    /// </summary>
    /// <param name="_arrRoot">Root 배열.</param>
    public void Init(GameObject[] _arrRoot)
    {
        foreach (GameObject rootObject in _arrRoot)
        {
            InitChildPopup(rootObject);
        }
    }

    /// <summary>
    /// 클리어 메서드.
    /// </summary>
    public void Clear()
    {
        for (int index = 0; index < m_listPopupPanel.Count; index++)
        {
            // Only cached panels are destroyed here. Panels currently playing are not in this
            // list.
            Destroy(m_listPopupPanel[index].gameObject);
        }

        m_listPopupPanel.Clear();

        m_popupResource.ClearCache();
    }

    /// <summary>
    /// 팝업 푸쉬 메서드.
    /// </summary>
    /// <param name="_popupPanel">푸쉬할 팝업.</param>
    public void Push(UIPopupPanel _popupPanel)
    {
        if (null == _popupPanel)
        {
            return;
        }

        // Destroy-on-close panels are never cached, so the next request reloads them from
        // resources.
        if (_popupPanel.isDestroy)
        {
            Destroy(_popupPanel.gameObject);
        }
        else
        {
            _popupPanel.SetParent(_gameObject);
            m_listPopupPanel.Add(_popupPanel);
        }
    }

    /// <summary>
    /// 팝업 팝 메서드.
    /// </summary>
    /// <param name="_popupName">팝할 팝업 명칭.</param>
    /// <param name="_isDestroy">소멸 여부.</param>
    /// <returns>팝업.</returns>
    public UIPopupPanel Pop(string _popupName, bool _isDestroy)
    {
        UIPopupPanel popupPanel = m_listPopupPanel.Find((_uiPopupPanel) =>
            {
                // Both name and isDestroy must match, so a cached instance is never reused under a
                // different lifetime.
                return _uiPopupPanel.name == _popupName && _uiPopupPanel.isDestroy == _isDestroy;
            });

        if (null == popupPanel)
        {
            // LoadPopup adds the new panel to the list, and the Remove below takes it out again. A
            // popped panel is never left cached.
            popupPanel = LoadPopup(_popupName, _isDestroy);
        }

        if (null != popupPanel)
        {
            m_listPopupPanel.Remove(popupPanel);
            return popupPanel;
        }

        return null;
    }

    /// <summary>
    /// 팝업 팝 메서드.
    /// </summary>
    /// <typeparam name="T">팝업 타입.</typeparam>
    /// <param name="_isDestroy">소멸 여부.</param>
    /// <returns>팝업 인스턴스 .</returns>
    public T Pop<T>(bool _isDestroy) where T : UIPopupPanel
    {
        string popupTypeName = typeof(T).Name;

        UIPopupPanel popupPanel = m_listPopupPanel.Find((_uiPopupPanel) =>
            {
                return _uiPopupPanel.GetType().Name == popupTypeName && _uiPopupPanel.isDestroy == _isDestroy;
            });

        if (null == popupPanel)
        {
            popupPanel = LoadPopup<T>(_isDestroy);
        }

        if (null != popupPanel)
        {
            m_listPopupPanel.Remove(popupPanel);
            return popupPanel as T;
        }

        return default(T);
    }

    /// <summary>
    /// 팝업 팝 메서드.
    /// </summary>
    /// <param name="_popupPanel">팝업.</param>
    public void Pop(UIPopupPanel _popupPanel)
    {
        if (null == _popupPanel)
        {
            return;
        }

        m_listPopupPanel.Remove(_popupPanel);
    }

    /// <summary>
    /// 팝업 로딩 메서드.
    /// </summary>
    /// <param name="_popupName">팝업 명칭.</param>
    /// <param name="_isDestroy">소멸 여부.</param>
    /// <returns>팝업 인스턴스.</returns>
    public UIPopupPanel LoadPopup(string _popupName, bool _isDestroy)
    {
        UIPopupPanel popupPanel = m_popupResource.LoadResource(_popupName);
        if (null == popupPanel)
        {
            return null;
        }

        // The lifetime flag set here decides, when the panel is later pushed, whether it is cached
        // or destroyed.
        popupPanel.isDestroy = _isDestroy;

        m_listPopupPanel.Add(popupPanel);

        return popupPanel;
    }

    /// <summary>
    /// 팝업 로딩 메서드.
    /// </summary>
    /// <typeparam name="T">팝업 타입.</typeparam>
    /// <param name="_isDestroy">소멸 여부.</param>
    /// <returns>팝업 인스턴스.</returns>
    public T LoadPopup<T>(bool _isDestroy) where T : UIPopupPanel
    {
        T popupPanel = m_popupResource.LoadResource<T>();
        if (null == popupPanel)
        {
            return null;
        }

        // A missing resource returns null instead of throwing.
        popupPanel.isDestroy = _isDestroy;

        m_listPopupPanel.Add(popupPanel);

        return popupPanel;
    }

    /// <summary>
    /// 팝업 초기화.
    /// </summary>
    /// <param name="_root">루트 오브젝트.</param>
	private void InitChildPopup(GameObject _root)
	{
        List<UIPopupPanel> listPopup = new List<UIPopupPanel>();

		Transform transformRoot = _root.transform;
		for (int index = 0; index < transformRoot.childCount; ++index)
		{
			// Anchor 되어있는 팝업 찾기.
            UIAnchor anchor = transformRoot.GetChild(index).GetComponent<UIAnchor>();
            if (null != anchor)
            {
                Transform transformAnchor = anchor.transform;
                for (int anchorIndex = 0; anchorIndex < transformAnchor.childCount; anchorIndex++)
                {
                    UIPopupPanel foundPopup = transformAnchor.GetChild(anchorIndex).GetComponent<UIPopupPanel>();
                    if (null != foundPopup)
                    {
                        listPopup.Add(foundPopup);
                    }
                }
            }
            else
            {
                UIPopupPanel foundPopup = transformRoot.GetChild(index).GetComponent<UIPopupPanel>();
                if (null != foundPopup)
                {
                    listPopup.Add(foundPopup);
                }
            }
		}

        foreach (UIPopupPanel popupPanel in listPopup)
        {
            // A popup under an anchor takes the anchor's z, so the anchor depth still applies
            // after the panel is moved into storage.
            if (null != popupPanel._parent && null != popupPanel._parent.GetComponent<UIAnchor>())
            {
                Vector3 popupPanelLocalPosition = popupPanel._transform.localPosition;
                popupPanel._transform.localPosition =
                    new Vector3(popupPanelLocalPosition.x,
                                popupPanelLocalPosition.y,
                                popupPanel._parent.localPosition.z);
            }

            // Scene popups are always kept cached, so they are reused and never destroyed on
            // close.
            popupPanel.isDestroy = false;
            Push(popupPanel);
        }
	}
} // class UIPopupStorage
