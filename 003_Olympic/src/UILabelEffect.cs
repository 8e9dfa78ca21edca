/*
 * Sweeps a highlight across a UILabel one character per step. When the timer elapses, CalcString
 * rebuilds the text from the saved plain string with HeadString and TailString around the current
 * character, skipping spaces and bracketed markup. Each step lasts lifeTime, and after the sweep
 * wraps the next wait lasts delayTime instead.
 */
using UnityEngine;
using System.Text;

public class UILabelEffect : MonoBehaviour
{
    IngameUtility.Timer m_timer = new IngameUtility.Timer();
    StringBuilder m_strBuilder = new StringBuilder();
    UILabel m_label;
    /// <summary>
    /// Plain source text. label.text holds tagged text after each step, so every step must rebuild
    /// from this copy rather than from the label.
    /// </summary>
    string m_lastString = string.Empty;

    int m_index;
    public float lifeTime = 1f;
    public float delayTime = 1f;
    public string HeadString = "[b]";
    public string TailString = "[/b]";

    void Awake()
    {
        m_index = 0;
        m_label = this.gameObject.GetComponent<UILabel>();
        if (null != m_label)
        {
            m_lastString = m_label.text;
            m_timer.Play(0f, lifeTime);
        }
    }

    void LateUpdate()
    {
        if (null == m_label)
        {
            return;
        }

        if (m_timer.Update(Time.deltaTime))
        {
            bool isStop = CalcString();
            m_timer.Play(0f, isStop ? delayTime : lifeTime);
        }
    }

    public void Play(string message)
    {
        if (null != m_label)
        {
            m_index = 0;
            m_label.text = message;
            m_lastString = m_label.text;
            m_timer.Play(0f, lifeTime);
        }
    }

    // 현재 인덱스 글자에 태그 적용
    bool CalcString()
    {
        bool isStop = false;
        IngameUtility.Clear(m_strBuilder);

        // index 가 스페이스 상태면 다른 인덱스를 찾아라
        m_index = FindSpace(m_index);
        m_index = FindRange(m_index);

        for (int i = 0; i < m_lastString.Length; ++i)
        {
            if (i == m_index)
                m_strBuilder.Append(HeadString);

            m_strBuilder.Append(m_lastString[i]);

            if (i == m_index)
                m_strBuilder.Append(TailString);
        }

        ++m_index;
        // With "Hi", the steps tag index 0 and then index 1. At index 2 nothing is tagged, so the
        // plain text shows for one step. The index then reaches 3 (Length + 1), wraps to 0 and
        // reports a stop.
        if (m_index >= m_lastString.Length + 1)
        {
            m_index = 0;
            isStop = true;
        }

        m_label.text = m_strBuilder.ToString();

        return isStop;
    }

    // 빈공백 구간 넘긴다
    int FindSpace(int index)
    {
        if (m_index >= m_lastString.Length)
        {
            return index;
        }

        if (m_lastString[index].Equals(' '))
        {
            while (index < m_lastString.Length && m_lastString[index].Equals(' '))
            {
                ++index;
            }
        }

        return index;
    }

    // 태그 구간 넘긴다
    int FindRange(int index)
    {
        if (m_index >= m_lastString.Length)
        {
            return index;
        }

        // A '[' opens markup, so the index jumps just past the matching ']' and the tag itself is
        // never highlighted; for example, "[b]A" goes from 0 to 3.
        if (m_lastString[index].Equals('['))
        {
            while (index < m_lastString.Length && !m_lastString[index].Equals(']'))
            {
                ++index;
            }
            ++index;
        }

        return index;
    }
}
