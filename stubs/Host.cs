// Stand-in for the Unity engine's player loop and scene loading (not Unity): the host runs frames of 1/60 s,
// feeds key presses and pointer clicks, sets serialized fields as deserialisation does, and loads scenes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using DG.Tweening;
using UnityEngine.EventSystems;

namespace UnityEngine;

public static class Host
{
    public class Routine { public MonoBehaviour owner; public IEnumerator routine; public float until; public int frame; }

    // Scene builders by build index.
    public static List<Action> scenes = new List<Action>();
    public static List<GameObject> objects = new List<GameObject>();
    internal static List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static List<Routine> routines = new List<Routine>();
    internal static List<Tween> tweens = new List<Tween>();
    internal static HashSet<KeyCode> keys = new HashSet<KeyCode>();
    internal static int pendingScene = -1, activeScene;
    static Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
    const BindingFlags Members = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    public static void Frame()
    {
        if (pendingScene >= 0)
        {
            foreach (GameObject o in objects.ToArray())
                Object.Destroy(o);
            tweens.Clear();
            activeScene = pendingScene;
            pendingScene = -1;
            scenes[activeScene]();
        }
        Time.frameCount++;
        Time.realtimeSinceStartup += 1f / 60f;
        // Time advances by exactly 1/60 s times timeScale each frame, unlike Unity, where
        // deltaTime follows the real frame time.
        Time.deltaTime = Time.timeScale / 60f;
        // Awake waits for the next Frame here, while Unity calls it as soon as a component is
        // added to an active object or its object becomes active.
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (!b.awoken && !b.destroyed && b.gameObject.activeInHierarchy)
            {
                b.awoken = true;
                Send(b, "Awake");
            }
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (Runs(b) && !b.started)
            {
                b.started = true;
                Send(b, "Start");
            }
        Broadcast("Update");
        foreach (Routine r in routines.ToArray())
            if (routines.Contains(r) && r.frame < Time.frameCount && Time.realtimeSinceStartup >= r.until)
                Step(r);
        foreach (Tween tween in tweens.ToArray())
            tween.Advance();
        Broadcast("LateUpdate");
        keys.Clear();
    }

    public static void Press(KeyCode key) => keys.Add(key);

    // A click reaches the enabled handlers of the clicked object only.
    public static void Click(GameObject target, PointerEventData.InputButton button)
    {
        foreach (Component component in target.components.ToArray())
            if (component is MonoBehaviour b && b.enabled && target.activeInHierarchy && component is IPointerClickHandler handler)
                handler.OnPointerClick(new PointerEventData { button = button });
    }

    // Sets a serialized field, as the scene file would.
    public static void Set(object target, string member, object value)
    {
        Type type = target.GetType();
        (type.GetField(member, Members) ?? type.GetField("<" + member + ">k__BackingField", Members)).SetValue(target, value);
    }

    static bool Runs(MonoBehaviour b) => b.awoken && !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;

    static void Broadcast(string message)
    {
        foreach (MonoBehaviour b in behaviours.ToArray())
            if (b.started && Runs(b))
                Send(b, message);
    }

    internal static void Send(object target, string message)
    {
        Type type = target.GetType();
        if (!messages.TryGetValue((type, message), out MethodInfo method))
        {
            for (Type t = type; method == null && t != null; t = t.BaseType)
                method = t.GetMethod(message, Members | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            messages[(type, message)] = method;
        }
        if (method != null)
            method.Invoke(target, null);
    }

    internal static void Step(Routine r)
    {
        r.frame = Time.frameCount;
        // Any yield value other than WaitForSecondsRealtime resumes on the next frame, unlike
        // Unity, where WaitForSeconds waits scaled time and a yielded coroutine is waited for.
        if (r.owner.destroyed || !r.routine.MoveNext())
            routines.Remove(r);
        else
            r.until = r.routine.Current is WaitForSecondsRealtime wait ? Time.realtimeSinceStartup + wait.seconds : 0f;
    }
}
