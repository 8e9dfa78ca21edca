/*
 * Advances the attached ParticleSystem by real elapsed time each frame through Simulate, so
 * playback ignores Time.timeScale; Start seeds the timestamp that Update measures from.
 */
using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
public class IgnoreTimeScaleParticle : MonoBehaviour
{
    ParticleSystem particle;
    private double lastTime;

    private void Awake()
    {
        particle = GetComponent<ParticleSystem>();
    }

    private void Start()
    {
        lastTime = Time.realtimeSinceStartup;
    }

    private void Update()
    {
        var fElapsed = Time.realtimeSinceStartup - (float)lastTime;
        particle.Simulate(fElapsed,true,false);
        lastTime = Time.realtimeSinceStartup;
    }

}
