/*
 * Adds a particle system at start, stops it, then emits one burst of particleCount particles.
 */
using UnityEngine;

public class VFXExplosion : MonoBehaviour
{
    public int particleCount = 50;

    void Start()
    {
        ParticleSystem particles = gameObject.AddComponent<ParticleSystem>();
        particles.Stop();
        particles.Emit(particleCount);
    }
}
