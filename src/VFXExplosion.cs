using UnityEngine;

public class VFXExplosion : MonoBehaviour
{
    public int particleCount = 50;

    void Start()
    {
        gameObject.AddComponent<ParticleSystem>().Emit(particleCount);
    }
}
