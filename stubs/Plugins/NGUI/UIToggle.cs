// Stand-in for NGUI (not the real library): UIToggle, a checkbox or, with a non-zero group, one of a set
// of radio buttons. At Start it takes startsActive as its value; each change runs onChange with
// UIToggle.current set. Turning a grouped toggle on turns the others of its group off first.
using System.Collections.Generic;
using UnityEngine;

public class UIToggle : MonoBehaviour
{
    private static readonly List<UIToggle> s_list = new List<UIToggle>();

    public static UIToggle current;

    public int group;
    public bool startsActive;
    public List<EventDelegate> onChange = new List<EventDelegate>();

    private bool m_isActive;
    private bool m_started;

    public bool value
    {
        get { return m_started ? m_isActive : startsActive; }
        set
        {
            if (!m_started)
            {
                startsActive = value;
            }
            else
            {
                Set(value);
            }
        }
    }

    void OnEnable()
    {
        s_list.Add(this);
    }

    void OnDisable()
    {
        s_list.Remove(this);
    }

    void Start()
    {
        m_started = true;
        m_isActive = !startsActive;
        Set(startsActive);
    }

    private void Set(bool state)
    {
        if (m_isActive == state)
        {
            return;
        }

        if (state && group != 0)
        {
            foreach (UIToggle other in s_list.ToArray())
            {
                if (other != this && other.group == group && other.m_isActive)
                {
                    other.Set(false);
                }
            }
        }

        m_isActive = state;

        UIToggle previous = current;
        current = this;
        EventDelegate.Execute(onChange);
        current = previous;
    }
}
