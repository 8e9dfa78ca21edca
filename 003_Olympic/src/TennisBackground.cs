/*
 * Gathers the AnimationColor components of direct children once in Awake and tints them together:
 * white for default mode and mid-grey for fever mode.
 */
using UnityEngine;
using System.Collections.Generic;

public class TennisBackground : MonoBehaviourObject {
    List<AnimationColor> m_listAnimColors = new List<AnimationColor>();

    void Awake() {
        m_listAnimColors.Clear();
        // Only direct children are scanned, not deeper descendants.
        foreach(Transform child in this.transform) {
            AnimationColor anim = child.GetComponent<AnimationColor>();
            if(anim != null) {
                m_listAnimColors.Add(anim);
            }
        }
    }

    public void DefaultMode() {
        for(int i = 0; i < m_listAnimColors.Count; ++i) {
            m_listAnimColors[i].MColor = new Color(1, 1, 1);
        }
    }

    public void FeverMode() {
        for(int i = 0; i < m_listAnimColors.Count; ++i) {
            m_listAnimColors[i].MColor = new Color(0.5f, 0.5f, 0.5f);
        }
    }
}
