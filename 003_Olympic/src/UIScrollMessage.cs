/*
 * Runs a news ticker. Messages from UserNoticeManager go onto pooled labels placed just beyond the
 * right edge, wait delay seconds, then scroll left at speed units per second. When a message has
 * fully entered, the next waiting message starts. Once a message passes -width, its label is
 * deactivated and returned to the pool. The backing sprite fades in while any message is shown and
 * fades out when none is.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;

public class UIScrollMessage : MonoBehaviour
{
    public class MessageInfo
    {
        public UILabel  label;
        public float    delayTime;
        public Vector2  maxPos = Vector2.zero;
        public Vector2  minPos = Vector2.zero;
        public Vector2  curPos = Vector2.zero;
        /// <summary>
        /// Cleared after this message has triggered NextMessage, so each message starts at most one
        /// follower.
        /// </summary>
        public bool     isNext = true;
    }

    List<MessageInfo> m_listLabel = new List<MessageInfo>();
    StringBuilder m_strBuilder = new StringBuilder();
    public UISprite spriteBack;
    public UILabel[] labels;

    float m_alpha;
    public float width = 300f;
    public float speed = 60f;
    public float delay = 1f;

    void LateUpdate()
    {
        UpdateEnableAlpha();

        if (m_listLabel.Count == 0 && UserNoticeManager.Instance.IsMessage)
        {
            NextMessage();
        }

        for (int i = 0; i < m_listLabel.Count; ++i)
        {
            // delayTime counts down to exactly zero, and a message does not move in the frame its
            // delay ends.
            if (m_listLabel[i].delayTime != 0f)
            {
                m_listLabel[i].delayTime -= Time.deltaTime;
                if (m_listLabel[i].delayTime <= 0f)
                {
                    m_listLabel[i].delayTime = 0f;
                }
                continue;
            }

            // Scrolll이 가능하므로 계산
            m_listLabel[i].curPos -= (Vector2.right) * (Time.deltaTime * speed);

            // 꼬리에 걸쳤을때 다음 메시지가 있을 경우 Next
            if (m_listLabel[i].isNext && width >= (m_listLabel[i].curPos.x + m_listLabel[i].label.width * 0.5f))
            {
                // Example: with width 300, a label of width 200 starts at x 400. The next message
                // starts once x reaches 200, about 3.3 s at speed 60. The label is removed at x
                // -400.
                if (UserNoticeManager.Instance.IsMessage)
                {
                    NextMessage();
                }
                m_listLabel[i].isNext = false;
            }

            m_listLabel[i].label.transform.localPosition = m_listLabel[i].curPos;
            
            // 최대 위치를 넘어갈 경우 정리할 것임
            if (-width >= (m_listLabel[i].curPos.x + m_listLabel[i].label.width * 0.5f))
            {
                m_listLabel[i].label.gameObject.SetActive(false);
                // Decrementing i keeps the loop on the element that moved into this slot.
                m_listLabel.RemoveAt(i--);
            }
        }
    }

    void UpdateEnableAlpha()
    {
        // Alpha changes by deltaTime each frame, so a full fade takes one second.
        if(m_listLabel.Count == 0)
        {
            m_alpha -= Time.deltaTime;
        }
        else
        {
            m_alpha += Time.deltaTime;
        }
        m_alpha = Mathf.Clamp01(m_alpha);

        if (m_alpha != spriteBack.alpha)
        {
            spriteBack.alpha = m_alpha;
        }
    }

    void NextMessage()
    {
        if(spriteBack.enabled == false)
        {
            spriteBack.enabled = true;
        }

        MessageInfo info = new MessageInfo();
        
        info.label = FindFreeLabel();
        // With every label busy, it returns before GetMessage is called, so the message stays with
        // UserNoticeManager for a later call.
        if (info.label == null)
        {
            return;
        }

        IngameUtility.Clear(m_strBuilder);
        m_strBuilder.Append(UserNoticeManager.Instance.GetMessage());

        info.label.text = m_strBuilder.ToString();
        UILabelEffect labelEffect = info.label.GetComponent<UILabelEffect>();
        if(null != labelEffect)
        {
            labelEffect.Play(info.label.text);
        }

        // This places the label's left edge exactly at x = width, just outside the visible strip.
        info.maxPos = new Vector2(width + info.label.width * 0.5f, 0f);
        info.minPos = new Vector2(-width + (-info.label.width * 0.5f), 0f);
        info.curPos = info.maxPos;

        info.delayTime = delay;
        info.label.transform.localPosition = info.curPos;

        m_listLabel.Add(info);
    }

    UILabel FindFreeLabel()
    {
        for (int i = 0; i < labels.Length; ++i)
        {
            // An inactive label is free. Activating it marks it as in use until LateUpdate
            // deactivates it.
            if(labels[i].gameObject.activeSelf == false)
            {
                labels[i].gameObject.SetActive(true);
                return labels[i];
            }
        }
        return null;
    }
}
