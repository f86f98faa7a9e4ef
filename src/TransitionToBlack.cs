/*
 * Builds its own screen-overlay canvas on start, moves itself under it and fades its black image.
 * It fades in to opaque, or out from opaque when it is a start transition. A start transition
 * destroys its canvas, and itself with it, once the fade ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TransitionToBlack : MonoBehaviour
{
    public bool isStartTransition;
    [field: SerializeField]
    public float Duration { get; private set; }

    void Start()
    {
        GameObject canvasObject = new GameObject("TransitionCanvas", typeof(Canvas), typeof(CanvasScaler), typeof(GraphicRaycaster));
        Canvas canvas = canvasObject.GetComponent<Canvas>();
        canvas.renderMode = RenderMode.ScreenSpaceOverlay;
        canvas.sortingOrder = 999;
        // Passing false keeps this object's local layout values under the new canvas.
        transform.SetParent(canvasObject.transform, false);
        StartCoroutine(FadeToBlack());
    }

    IEnumerator FadeToBlack()
    {
        Image image = GetComponent<Image>();
        image.enabled = true;
        float elapsed = 0;
        // Scaled time drives the fade, so it stalls while the time scale is zero.
        while (elapsed < Duration)
        {
            elapsed += Time.deltaTime;
            float alpha = Mathf.Clamp01(elapsed / Duration);
            alpha = isStartTransition ? 1 - alpha : alpha;
            image.color = new Color(0, 0, 0, alpha);
            yield return null;
        }

        image.color = new Color(0, 0, 0, 1);

        if (isStartTransition)
        {
            Destroy(transform.parent.gameObject);
        }
    }
}
