// Stand-in for NGUI (not the real library): UIProgressBar, a bar holding a value from 0 to 1. Changing
// the value runs onChange with UIProgressBar.current set to the bar.
using System.Collections.Generic;
using UnityEngine;

public class UIProgressBar : MonoBehaviour
{
    public static UIProgressBar current;

    public List<EventDelegate> onChange = new List<EventDelegate>();

    [SerializeField] protected float mValue = 1f;

    public float value
    {
        get { return mValue; }
        set
        {
            float clamped = Mathf.Clamp01(value);
            if (mValue == clamped)
            {
                return;
            }
            mValue = clamped;

            UIProgressBar previous = current;
            current = this;
            EventDelegate.Execute(onChange);
            current = previous;
        }
    }
}
