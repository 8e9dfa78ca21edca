/*
 * At start, fills a label with one or more randomly chosen lines from texts, separated by
 * newlines.
 */
using UnityEngine;
using System;

public class UIIngameCharSkillText : MonoBehaviour
{
    public UILabel labelSkillText;
    public string[] texts = {
        "�ð� 5�� ����",
        "���� 10% ����",
        "���ݷ� 10% ����",
        "���ݷ�,ü�� 10% ����",
        "���� 10% �� ȸ��",
        "�ǹ� 30% �� ȹ��",
    };

    public int maxSkillCount = 2;

	// Use this for initialization
	void Start () 
    {
        // Random.Range with ints excludes the max, so with maxSkillCount 2 this gives 0 or 1, and
        // adding one makes 1 or 2 lines.
        int skillCount = UnityEngine.Random.Range(0, maxSkillCount) + 1;
        if (labelSkillText == null)
		    labelSkillText = GetComponent<UILabel>();
        
        String words = String.Empty;

        for (int i = 0; i < skillCount; ++i)
        {
            // Each line is picked independently, so the same line can appear twice.
            words += texts[UnityEngine.Random.Range(0, texts.Length)];

            if (i < skillCount - 1)
                words += "\n";
        }
        labelSkillText.text = words;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
