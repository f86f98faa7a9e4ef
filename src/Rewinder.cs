/*
 * Captures a camera snapshot into a new render texture every fixed number of frames while play
 * continues. Rewind freezes game time and shows the snapshots newest first on a raw image at
 * real-time pace. It then spawns a fade to black and reloads the current scene. The captured
 * textures are released when this object is destroyed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Rewinder : MonoBehaviour
{
    /// <summary>
    /// This counts rendered frames, not seconds: at 60 frames per second, 180 means one capture
    /// every three seconds.
    /// </summary>
    [SerializeField]
    private int captureFrameInterval = 180;
    [SerializeField]
    private TransitionToBlack transitionToBlack;
    [SerializeField]
    private Camera targetCamera;
    [SerializeField]
    private RawImage rewindDisplay;
    [SerializeField]
    private Image blinkingIcon;

    private List<RenderTexture> capturedFrames = new List<RenderTexture>();
    private int rewindTextureWidth = 960;
    private int rewindTextureHeight = 540;
    private bool rewinding = false;
    private int countdown = 0;

    public void Rewind()
    {
        if (rewinding)
            return;
        StartCoroutine(RewindRoutine());
    }

    void OnDestroy()
    {
        foreach (var capturedFrame in capturedFrames)
        {
            capturedFrame.Release();
            Destroy(capturedFrame);
        }
    }

    void CaptureFrame()
    {
        RenderTexture frame = new RenderTexture(rewindTextureWidth, rewindTextureHeight, 24, RenderTextureFormat.ARGB32);
        frame.name = "Capture" + capturedFrames.Count.ToString();
        frame.Create();
        capturedFrames.Add(frame);

        // Points the camera at the new texture only for this one manual render, then restores it
        // so normal screen rendering resumes.
        targetCamera.targetTexture = frame;
        targetCamera.Render();
        targetCamera.targetTexture = null;
    }

    void Update()
    {
        if (rewinding)
            return;
        
        ++countdown;
        if (countdown >= captureFrameInterval)
        {
            countdown = 0;
            CaptureFrame();
        }
    }

    IEnumerator RewindRoutine()
    {
        rewinding = true;
        // A time scale of zero halts scaled time, so the waits below use real time to keep
        // advancing.
        Time.timeScale = 0f;
        blinkingIcon.gameObject.SetActive(true);
        rewindDisplay.enabled = true;

        // Shows one snapshot every 1/30 s of real time, so 90 captures take about three seconds to
        // play back.
        for (int i = capturedFrames.Count - 1; i >= 0; --i)
        {
            rewindDisplay.texture = capturedFrames[i];
            yield return new WaitForSecondsRealtime(1f / 30f);
        }

        Time.timeScale = 1f;
        blinkingIcon.gameObject.SetActive(false);
        Instantiate(transitionToBlack);
        yield return new WaitForSecondsRealtime(transitionToBlack.Duration);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
