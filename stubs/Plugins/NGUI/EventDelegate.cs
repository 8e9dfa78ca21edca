// Stand-in for NGUI (not the real library): EventDelegate, a callback kept in the lists NGUI components
// raise (onChange, onSubmit, ...). Execute runs a list's callbacks in order and drops one-shot ones after
// they have run.
using System.Collections.Generic;

public class EventDelegate
{
    public delegate void Callback();

    public bool oneShot;

    private Callback m_callback;

    public EventDelegate(Callback call)
    {
        m_callback = call;
    }

    public bool isValid
    {
        get { return m_callback != null; }
    }

    public bool Execute()
    {
        if (m_callback == null)
        {
            return false;
        }
        m_callback();
        return true;
    }

    public void Clear()
    {
        m_callback = null;
    }

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }

        for (int i = 0; i < list.Count; )
        {
            EventDelegate del = list[i];
            if (del == null)
            {
                list.RemoveAt(i);
                continue;
            }

            del.Execute();

            // The callback may have changed the list.
            if (i >= list.Count || list[i] != del)
            {
                continue;
            }
            if (del.oneShot)
            {
                list.RemoveAt(i);
                continue;
            }
            i++;
        }
    }

    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        return Add(list, callback, false);
    }

    /// <summary>Adds the callback unless the list already holds it; returns the entry either way.</summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
    {
        if (list == null)
        {
            return null;
        }

        for (int i = 0; i < list.Count; i++)
        {
            EventDelegate existing = list[i];
            if (existing != null && existing.m_callback == callback)
            {
                return existing;
            }
        }

        EventDelegate del = new EventDelegate(callback);
        del.oneShot = oneShot;
        list.Add(del);
        return del;
    }

    public static bool Remove(List<EventDelegate> list, EventDelegate ev)
    {
        return list != null && list.Remove(ev);
    }
}
