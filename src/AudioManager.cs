/*
 * A single instance fades in listed audio sources one per call, in list order, and applies the
 * saved master volume on start.
 */
using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public List<AudioSource> npcMusics;
    int currentIndex = 0;

    public static AudioManager Instance{ get; private set; }

    void Awake()
    {
        if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
        Instance = this;
    }

    void Start()
    {
        AudioListener.volume = Mathf.Clamp01(PlayerPrefs.GetFloat("mainVolume", 1f));
    }

    public void UnlockNextAudio()
    {
        if (currentIndex >= npcMusics.Count) return;

        // Each call fades the next source from silent to full volume over one second; calls past
        // the end of the list do nothing.
        FadeIn(currentIndex);
        currentIndex++;
    }

    void FadeIn(int i)
    {
        DOVirtual.Float(0f, 1f, 1f, f => npcMusics[i].volume = f);
    }
}
