/*
 * After each frame's updates, in play mode or the editor, writes renderQueue onto the particle
 * renderer's material.
 */
using UnityEngine;

[ ExecuteInEditMode ]
public class TestParticle : MonoBehaviour {

    private ParticleSystem m_particleSystem;
    public int renderQueue = 2999;

    void Awake()
    {
        m_particleSystem = GetComponent<ParticleSystem>();

        if ( null != m_particleSystem )
        {
        }
    }

    void LateUpdate()
    { 
        // sharedMaterial is shared, so every renderer using that material gets this queue.
        m_particleSystem.GetComponent<Renderer>().sharedMaterial.renderQueue = renderQueue;
    }
}
