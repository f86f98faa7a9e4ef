// Stand-ins for Unity's SceneManager and UI, the EventSystem, TextMesh Pro, DOTween and URP's Volume effects
// (none of them the real packages): the members that the game's scripts call. Tweens interpolate over frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public struct Scene { public int buildIndex; }

    // LoadScene takes effect at the start of the next frame: every scene object is destroyed, then the builder runs.
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Host.pendingScene = sceneBuildIndex;
        public static Scene GetActiveScene() => new Scene { buildIndex = Host.activeScene };
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class RawImage : Behaviour { public Texture texture; }
    public class CanvasScaler : Behaviour { }
    public class GraphicRaycaster : Behaviour { }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData { public enum InputButton { Left, Right } public InputButton button; }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour { public string text; }
}

namespace DG.Tweening
{
    public enum Ease { Linear, OutSine }
    public enum RotateMode { LocalAxisAdd }

    public class Tween
    {
        float duration, elapsed;
        Action<float> apply;
        /// <summary>
        /// Without SetEase a tween runs linear here, while DOTween's default ease is OutQuad.
        /// </summary>
        Ease ease;

        internal Tween(float duration, Action<float> apply)
        {
            this.duration = duration;
            this.apply = apply;
            Host.tweens.Add(this);
        }

        public Tween SetEase(Ease ease)
        {
            this.ease = ease;
            return this;
        }

        internal void Advance()
        {
            elapsed += Time.deltaTime;
            float t = Mathf.Clamp01(elapsed / duration);
            apply(ease == Ease.OutSine ? MathF.Sin(t * MathF.PI / 2) : t);
            if (t >= 1)
                Host.tweens.Remove(this);
        }
    }

    public static class DOVirtual
    {
        public static Tween Float(float from, float to, float duration, Action<float> onVirtualUpdate) =>
            new Tween(duration, t => onVirtualUpdate(Mathf.Lerp(from, to, t)));
    }

    public static class ShortcutExtensions
    {
        public static Tween DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
        {
            Vector3 start = target.localEulerAngles;
            return new Tween(duration, t => target.localEulerAngles = start + endValue * t);
        }
    }
}

namespace UnityEngine.Rendering
{
    public class Volume : Behaviour { public VolumeProfile profile; }
    public class VolumeComponent : ScriptableObject { }
    /// <summary>
    /// value is not clamped here, unlike URP, whose ClampedFloatParameter keeps value between its
    /// min and max.
    /// </summary>
    public class ClampedFloatParameter { public float value; }

    public class VolumeProfile : ScriptableObject
    {
        public List<VolumeComponent> components = new List<VolumeComponent>();

        public bool TryGet<T>(out T component) where T : VolumeComponent
        {
            component = components.Find(c => c is T) as T;
            return component != null;
        }
    }
}

namespace UnityEngine.Rendering.Universal
{
    public class FilmGrain : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(); }
    public class ColorAdjustments : VolumeComponent { public ClampedFloatParameter saturation = new ClampedFloatParameter(); }
    public class PaniniProjection : VolumeComponent { public ClampedFloatParameter distance = new ClampedFloatParameter(); }
    public class ChromaticAberration : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(); }
    public class LensDistortion : VolumeComponent { public ClampedFloatParameter intensity = new ClampedFloatParameter(); }
}
