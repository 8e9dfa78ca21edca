/*
 * Shows logos from a queue one at a time, each for logoTime seconds, and switches to the title
 * scene once the queue is empty. Start enqueues the logo hidden and sets the first deadline.
 * Update shows the next logo when none is current or the current one is hidden, and hides it when
 * its deadline passes.
 */
using UnityEngine;
using System.Collections.Generic;

public class Logo : MonoBehaviourObject
{
    public GameObject logoPnix;
    public float logoTime = 1f;

    private float m_fEndTime;
    private Queue<GameObject> m_qLogo = new Queue<GameObject>();
    private GameObject m_currectLogo;

    void Start()
    {
        m_fEndTime = TimeHelper.time + logoTime;
        logoPnix.SetActive(false);

        m_qLogo.Enqueue(logoPnix);
        m_currectLogo = null;
    }
    void Update()
    {
        if (null == m_currectLogo)
        {
            // An empty queue goes straight to the title.
            if (0 >= m_qLogo.Count)
                ChangeTitle();
            else
            {
                m_currectLogo = m_qLogo.Dequeue();
                m_currectLogo.SetActive(true);
            }
        }
        else
        {
            // Once the current logo is hidden, by its deadline or by other code, the next one
            // starts with a fresh deadline. Example: logoTime 1 and Start at time 0 show the logo
            // until just past 1, then the title loads on the next frame.
            if (!m_currectLogo.activeSelf)
            {
                if (0 >= m_qLogo.Count)
                    ChangeTitle();
                else
                {
                    m_currectLogo = m_qLogo.Dequeue();
                    m_currectLogo.SetActive(true);
                    m_fEndTime = TimeHelper.time + logoTime;
                }
            }

            if (TimeHelper.time > m_fEndTime)
            {
                m_currectLogo.SetActive(false);
            }
        }
    }

    private void ChangeTitle()
    {
        SceneManager.Instance.ChangeScene(SceneManager.Scene.Title);
    }
}
