// Stand-in for the Unity engine's objects and components (not Unity): only the members that the game's
// scripts and the example call, with the engine's rules that they rely on (see Host.cs for the frame loop).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }
    internal bool destroyed;

    // Destroyed objects compare equal to null, as in Unity.
    static bool Dead(Object o) => (object)o == null || o.destroyed;
    public static bool operator ==(Object a, Object b) => Dead(a) || Dead(b) ? Dead(a) && Dead(b) : ReferenceEquals(a, b);
    public static bool operator !=(Object a, Object b) => !(a == b);
    public override string ToString() => name;

    /// <summary>
    /// The target is marked destroyed and torn down at once in this stub, unlike Unity, which
    /// delays the actual destruction until after the current frame's update loop.
    /// </summary>
    public static void Destroy(Object target)
    {
        if (target == null)
            return;
        target.destroyed = true;
        target.Dispose();
    }

    internal virtual void Dispose() { }

    // Copies the original's GameObject with its components, active.
    public static T Instantiate<T>(T original) where T : Component
    {
        // Only the original object's own components are copied, each shallowly, so children are
        // not cloned in this stub, unlike Unity, which copies the whole hierarchy.
        GameObject copy = new GameObject(original.name);
        foreach (Component component in original.gameObject.components)
            if (!(component is Transform))
                copy.Attach((Component)component.MemberwiseClone());
        return copy.GetComponent<T>();
    }
}

public class ScriptableObject : Object { }
public class Sprite : Object { }
public class Texture : Object { }

public enum RenderTextureFormat { ARGB32 }

public class RenderTexture : Texture
{
    public int renderedFrame;
    /// <summary>
    /// Width, height, depth and format are ignored in this stub, and Create and Release do nothing,
    /// unlike Unity, which allocates and frees the texture.
    /// </summary>
    public RenderTexture(int width, int height, int depth, RenderTextureFormat format) { }
    public void Create() { }
    public void Release() { }
}

public class Material : Object
{
    Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
    public Material() { }
    public Material(Material source) { vectors = new Dictionary<string, Vector4>(source.vectors); }
    public void SetVector(string property, Vector4 value) => vectors[property] = value;
    public Vector4 GetVector(string property) => vectors.GetValueOrDefault(property);
}

public class GameObject : Object
{
    public List<Component> components = new List<Component>();
    public Transform transform;
    public string tag;
    public bool activeSelf = true;

    public GameObject(string name, params Type[] types)
    {
        this.name = name;
        Host.objects.Add(this);
        transform = Array.IndexOf(types, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
        Attach(transform);
        foreach (Type type in types)
            if (type != typeof(RectTransform))
                AddComponent(type);
    }

    public bool activeInHierarchy => !destroyed && activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
    /// <summary>
    /// Only the flag changes here, unlike Unity, which also calls OnEnable or OnDisable on the
    /// object's behaviours.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public Component AddComponent(Type type) => Attach((Component)Activator.CreateInstance(type));
    public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

    public bool TryGetComponent<T>(out T component) => (component = GetComponent<T>()) != null;

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        if (component is MonoBehaviour behaviour)
            Host.behaviours.Add(behaviour);
        return component;
    }

    internal override void Dispose()
    {
        foreach (Transform child in transform.children.ToArray())
            Destroy(child.gameObject);
        foreach (Component component in components.ToArray())
            Destroy(component);
        Host.objects.Remove(this);
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal override void Dispose() => gameObject.components.Remove(this);
}

public class Behaviour : Component { public bool enabled = true; }

public class MonoBehaviour : Behaviour
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine)
    {
        Host.Routine running = new Host.Routine { owner = this, routine = routine };
        Host.routines.Add(running);
        Host.Step(running);
    }

    public void StopAllCoroutines() => Host.routines.RemoveAll(r => r.owner == this);
    /// <summary>
    /// Nothing is logged in this stub, unlike Unity, which writes the message to the console, as
    /// Debug.Log also does there.
    /// </summary>
    public static void print(object message) { }

    internal override void Dispose()
    {
        base.Dispose();
        Host.behaviours.Remove(this);
        Host.Send(this, "OnDestroy");
    }
}

// Euler angles turn z, then x, then y, as in Unity.
public class Transform : Component
{
    public Vector3 localPosition, localEulerAngles;
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent { get => parentTransform; set => SetParent(value, true); }
    public Transform GetChild(int index) => children[index];

    /// <summary>
    /// worldPositionStays is ignored and localPosition kept, so a true argument moves the object in
    /// the world, unlike Unity, which recomputes the local values to keep the world pose.
    /// </summary>
    public void SetParent(Transform newParent, bool worldPositionStays)
    {
        if (parentTransform != null)
            parentTransform.children.Remove(this);
        parentTransform = newParent;
        if (newParent != null)
            newParent.children.Add(this);
    }

    public Vector3 eulerAngles
    {
        // Summing parent and local angles matches Unity's quaternion composition only when the
        // rotations share one axis.
        get => parent == null ? localEulerAngles : parent.eulerAngles + localEulerAngles;
        set => localEulerAngles = parent == null ? value : value - parent.eulerAngles;
    }

    public Vector3 position
    {
        get => parent == null ? localPosition : parent.position + Turn(localPosition, parent.eulerAngles, false);
        set => localPosition = parent == null ? value : Turn(value - parent.position, parent.eulerAngles, true);
    }

    public Vector3 forward
    {
        get => Turn(Vector3.forward, eulerAngles, false);
        set => eulerAngles = new Vector3(-MathF.Asin(value.y / value.magnitude) * Mathf.Rad2Deg, MathF.Atan2(value.x, value.z) * Mathf.Rad2Deg, 0);
    }

    static Vector3 Turn(Vector3 v, Vector3 euler, bool back)
    {
        foreach (int axis in back ? new[] { 1, 0, 2 } : new[] { 2, 0, 1 })
        {
            float angle = (back ? -euler[axis] : euler[axis]) * Mathf.Deg2Rad;
            int p = (axis + 1) % 3, q = (axis + 2) % 3;
            float a = v[p], b = v[q];
            v[p] = a * MathF.Cos(angle) - b * MathF.Sin(angle);
            v[q] = a * MathF.Sin(angle) + b * MathF.Cos(angle);
        }
        return v;
    }
}

public class RectTransform : Transform { public Vector2 anchoredPosition; }

public class Camera : Behaviour
{
    public RenderTexture targetTexture;
    public static Camera main => Host.objects.Find(o => o.tag == "MainCamera" && o.activeInHierarchy)?.GetComponent<Camera>();

    /// <summary>
    /// Nothing is drawn here, unlike Unity, which renders into targetTexture; only the current
    /// frame number is recorded.
    /// </summary>
    public void Render() => targetTexture.renderedFrame = Time.frameCount;
}

public enum RenderMode { ScreenSpaceOverlay }

public class Canvas : Behaviour { public RenderMode renderMode; public int sortingOrder; }
public class Light : Behaviour { }
public class MeshRenderer : Component { public Material material; }

public class AudioSource : Behaviour { public float volume = 1f; public bool isPlaying; public void Play() => isPlaying = true; }

public static class AudioListener { public static float volume = 1f; }

public class Rigidbody : Component { public bool useGravity, isKinematic; }
public class Collider : Component { public bool enabled = true; }
public class BoxCollider : Collider { public Vector3 size = new Vector3(1, 1, 1); }

public class ParticleSystem : Component
{
    public int particleCount;
    public bool isPlaying = true;
    /// <summary>
    /// Emitted particles are only counted and never expire in this stub, unlike Unity, where each
    /// particle dies after its lifetime.
    /// </summary>
    public void Emit(int count) => particleCount += count;
    public void Stop() => isPlaying = false;
}

public struct RaycastHit { public Collider collider; public float distance; }

public static class Physics
{
    // BoxColliders as boxes aligned with the axes.
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        hitInfo = new RaycastHit { distance = maxDistance };
        foreach (GameObject o in Host.objects)
            if (o.activeInHierarchy && o.GetComponent<BoxCollider>() is BoxCollider box && box.enabled)
            {
                Vector3 min = box.transform.position - box.size / 2, max = box.transform.position + box.size / 2;
                float near = 0, far = hitInfo.distance;
                for (int i = 0; i < 3; i++)
                {
                    float t1 = (min[i] - origin[i]) / direction[i], t2 = (max[i] - origin[i]) / direction[i];
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                }
                if (near <= far)
                    hitInfo = new RaycastHit { collider = box, distance = near };
            }
        return hitInfo.collider != null;
    }
}

public enum KeyCode { E, Tab }
public static class Input { public static bool GetKeyDown(KeyCode key) => Host.keys.Contains(key); }

public static class Time { public static float deltaTime, timeScale = 1f, realtimeSinceStartup; public static int frameCount; }

public static class PlayerPrefs
{
    /// <summary>
    /// Values live only in this static dictionary for the process, unlike Unity, which saves them
    /// to disk.
    /// </summary>
    static Dictionary<string, float> values = new Dictionary<string, float>();
    public static float GetFloat(string key, float defaultValue) => values.GetValueOrDefault(key, defaultValue);
    public static void SetFloat(string key, float value) => values[key] = value;
}

public class WaitForSecondsRealtime { public float seconds; public WaitForSecondsRealtime(float time) { seconds = time; } }
public static class Debug { public static void Log(object message) { } }

public class SerializeField : Attribute { }
public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class RangeAttribute : Attribute { public RangeAttribute(float min, float max) { } }
