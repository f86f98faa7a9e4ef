using UnityEngine;

public class LiquidSim : MonoBehaviour
{
    [SerializeField]
    private Transform planeCenter;
    // When not affected by other forces, the plane rotates towards world up.
    [SerializeField]
    private float restoreStrength = 4f;
    // If the container is moved, this force is the rotation speed multiplier.
    [SerializeField]
    private float accelerationEffect = 10f;
    // How fast does it slow the rotation down
    [SerializeField]
    private float damping = 0.95f;

    [SerializeField]
    private Material liquidMaterial;
    [SerializeField]
    private MeshRenderer liquidContainer;
    private Material materialInstance;
    private Vector3 planeNormal = Vector3.up;
    private Vector3 lastPos, lastVel, angularVel;

    // Start is called before the first frame update
    void Start()
    {
        materialInstance = new Material(liquidMaterial);
        liquidContainer.material = materialInstance;

        lastPos = planeCenter.position;
    }

    // Update is called once per frame
    void Update()
    {
        float dt = Time.deltaTime;

        angularVel += ComputeExternalAccelerationEffect(GetAcceleration(dt)) * dt;
        angularVel += GetTorqueToEquilibrium(planeNormal, dt);
        angularVel -= angularVel * damping * dt;

        planeNormal += angularVel * dt;
        planeNormal.Normalize();

        Vector4 planeVector = new Vector4(planeNormal.x, planeNormal.y, planeNormal.z, -Vector3.Dot(planeNormal, planeCenter.position));
        materialInstance.SetVector("_ABCD_Plane", planeVector);
    }

    Vector3 ComputeExternalAccelerationEffect(Vector3 a)
    {
        Vector3 projected = (a - Vector3.Dot(a, Vector3.up) * Vector3.up);
        return projected * accelerationEffect;
    }

    Vector3 GetTorqueToEquilibrium(Vector3 n, float dt)
    {
        Vector3 targetVector = Vector3.Lerp(n, Vector3.up, restoreStrength * dt);
        return targetVector - n;
    }

    Vector3 GetAcceleration(float dt)
    {
        Vector3 velocity = (planeCenter.position - lastPos) / dt;
        Vector3 acceleration = (velocity - lastVel) / dt;

        lastVel = velocity;
        lastPos = planeCenter.position;

        return acceleration;
    }
}
