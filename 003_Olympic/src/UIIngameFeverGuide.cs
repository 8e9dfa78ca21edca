/*
 * Shows the fever guide only when the max-fever flag flips; repeating the same value changes
 * nothing.
 */
using UnityEngine;

public class UIIngameFeverGuide : MonoBehaviourObject
{
    bool m_isMaxFever = false;
    public void Play(bool isMaxFever)
    {
        if(m_isMaxFever != isMaxFever)
        {
            SetActive(isMaxFever);
            m_isMaxFever = isMaxFever;
        }
    }
}
