/*
 * Reuses fixed pools of miss and disc-hit particle systems: Awake loads the inspector arrays into
 * queues, and each Play call takes the oldest entry, puts it straight back at the tail, moves it
 * and restarts it, so the effects cycle round-robin.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClayEffectManager : MonoBehaviour
{
    public ParticleSystem[] effectMiss;
    public ParticleSystem[] effectDiscHit;

    private Queue<ParticleSystem> queueMiss = new Queue<ParticleSystem>();
    private Queue<ParticleSystem> queueHit = new Queue<ParticleSystem>();

    private void Awake()
    {
        for(int i = 0; i < effectMiss.Length; ++i)
        {
            queueMiss.Enqueue(effectMiss[i]);
        }

        for (int i = 0; i < effectDiscHit.Length; ++i)
        {
            queueHit.Enqueue(effectDiscHit[i]);
        }
    }

    public void PlayMiss(Vector3 pos)
    {
        // If the inspector array is empty, the queue is empty and Dequeue throws
        // InvalidOperationException.
        ParticleSystem ps = queueMiss.Dequeue();
        queueMiss.Enqueue(ps);

        ps.transform.position = pos;
        ps.Play();
    }

    public void PlayDiscHit(Vector3 pos)
    {
        ParticleSystem ps = queueHit.Dequeue();
        queueHit.Enqueue(ps);

        ps.transform.position = pos;
        ps.Play();
    }
}
