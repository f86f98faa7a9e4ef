/*
 * Crossfades post-processing effects and background music between numbered distortion levels.
 * Start pulls five effect overrides from the volume's profile. Distort starts a coroutine that
 * moves each effect from its current value to a target spaced evenly between its start and end
 * settings, while fading the current level's track out and the target level's track in.
 * ResetDistortion stops any fade and snaps everything back to level 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using UnityEngine.Rendering.Universal;

public class SceneDistorter : MonoBehaviour
{
    [Header("Object References")]
    public Volume volume;
    /// <summary>
    /// Holds one track per level, indexed by level number, so every target level must be a valid
    /// index into this array.
    /// </summary>
    public AudioSource[] bgms;

    [Header("Distortion")]
    public int numberOfLevels = 4;
    public float fadeDuration = 1f;

    [Header("Film Grain")]
    [Range(0.0f, 1.0f)]
    public float startIntensityFILMGR;
    [Range(0.0f, 1.0f)]
    public float endIntensityFILMGR;

    [Header("Color Adjustments")]
    [Range(-100f, 100f)]
    public int startSaturationCOLADJ;
    [Range(-100f, 100f)]
    public int endSaturationCOLADJ;

    [Header("Panini Projection")]
    [Range(0.0f, 1.0f)]
    public float startDistancePANINI;
    [Range(0.0f, 1.0f)]
    public float endDistancePANINI;

    [Header("Chromatic Aberration")]
    [Range(0.0f, 1.0f)]
    public float startIntensityABER;
    [Range(0.0f, 1.0f)]
    public float endIntensityABER;

    [Header("Lens Distortion")]
    [Range(-1f, 1f)]
    public float startIntensityLENS;
    [Range(-1f, 1f)]
    public float endIntensityLENS;

    /// <summary>
    /// Level whose track is audible; it changes only when a fade completes or on reset.
    /// </summary>
    public int currentDistortion = 0;

    FilmGrain filmGrain;
    ColorAdjustments colorAdjustments;
    PaniniProjection paniniProjection;
    ChromaticAberration chromaticAberration;
    LensDistortion lensDistortion;

    /// <summary>
    /// The fade needs all five overrides present in the profile; ResetDistortion tolerates missing
    /// ones.
    /// </summary>
    void Start()
    {
        volume.profile.TryGet<FilmGrain>(out filmGrain);
        volume.profile.TryGet<ColorAdjustments>(out colorAdjustments);
        volume.profile.TryGet<PaniniProjection>(out paniniProjection);
        volume.profile.TryGet<ChromaticAberration>(out chromaticAberration);
        volume.profile.TryGet<LensDistortion>(out lensDistortion);
    }

    public void Distort(int targetLevel)
    {
        StartCoroutine(CrossFadeTo(targetLevel));
    }

    IEnumerator CrossFadeTo(int targetLevel)
    {
        // Asking for the current level ends at once with no change.
        if (currentDistortion == targetLevel)
        {
            print("same -> yielding break...");
            yield break;
        }
        // This only logs; the fade still runs and drives this track's volume down from 1.
        if (bgms[currentDistortion].volume <= 0)
        {
            Debug.Log("Already no volume...");
        }

        float FILMGRcurrentIntensity = filmGrain.intensity.value;
        // Level 0 gives the start value and level numberOfLevels - 1 gives the end value. For
        // example, with start 0, end 1, four levels and target 2: 0 + 2 * 1 / 3 ≈ 0.67.
        float FILMGRtargetIntensity = startIntensityFILMGR + targetLevel * (endIntensityFILMGR - startIntensityFILMGR) / (numberOfLevels - 1);

        float COLADJcurrentSaturation = colorAdjustments.saturation.value;
        float COLADJtargetSaturation = startSaturationCOLADJ + targetLevel * (endSaturationCOLADJ - startSaturationCOLADJ) / (numberOfLevels - 1);

        float PANINIcurrentDistance = paniniProjection.distance.value;
        float PANINItargetDistance = startDistancePANINI + targetLevel * (endDistancePANINI - startDistancePANINI) / (numberOfLevels - 1);

        float ABERcurrentIntensity = chromaticAberration.intensity.value;
        float ABERtargetIntensity = startIntensityABER + targetLevel * (endIntensityABER - startIntensityABER) / (numberOfLevels - 1);

        float LENScurrentIntensity = lensDistortion.intensity.value;
        float LENStargetIntensity = startIntensityLENS + targetLevel * (endIntensityLENS - startIntensityLENS) / (numberOfLevels - 1);

        float timeRemaining = fadeDuration;
        while (timeRemaining > 0)
        {
            // step grows from 0 toward 1 as time runs out; it is read before deltaTime is
            // subtracted, so the last frame inside the loop stays below 1.
            float step = 1 - timeRemaining / fadeDuration;
            // The outgoing track is lerped from full volume whatever its volume was when the fade
            // began.
            bgms[currentDistortion].volume = Mathf.Lerp(1f, 0f, step);
            bgms[targetLevel].volume = Mathf.Lerp(0f, 1f, step);

            filmGrain.intensity.value = Mathf.Lerp(FILMGRcurrentIntensity, FILMGRtargetIntensity, step);
            colorAdjustments.saturation.value = Mathf.Lerp(COLADJcurrentSaturation, COLADJtargetSaturation, step);
            paniniProjection.distance.value = Mathf.Lerp(PANINIcurrentDistance, PANINItargetDistance, step);
            chromaticAberration.intensity.value = Mathf.Lerp(ABERcurrentIntensity, ABERtargetIntensity, step);
            lensDistortion.intensity.value = Mathf.Lerp(LENScurrentIntensity, LENStargetIntensity, step);

            // This uses scaled delta time, so a time scale of zero stalls the fade.
            timeRemaining -= Time.deltaTime;
            yield return null;
        }
        
        // Snaps everything to the exact targets, since the loop never reaches step 1.
        bgms[currentDistortion].volume = 0f;
        bgms[targetLevel].volume = 1f;
        filmGrain.intensity.value = FILMGRtargetIntensity;
        colorAdjustments.saturation.value = COLADJtargetSaturation;
        paniniProjection.distance.value = PANINItargetDistance;
        chromaticAberration.intensity.value = ABERtargetIntensity;
        lensDistortion.intensity.value = LENStargetIntensity;

        currentDistortion = targetLevel;
    }

    public void ResetDistortion()
    {
        // Stops any running crossfade first so it cannot overwrite the reset values on a later
        // frame.
        StopAllCoroutines();

        if (filmGrain != null)
            filmGrain.intensity.value = startIntensityFILMGR;
        if (colorAdjustments != null)
            colorAdjustments.saturation.value = startSaturationCOLADJ;
        if (paniniProjection != null)
            paniniProjection.distance.value = startDistancePANINI;
        if (chromaticAberration != null)
            chromaticAberration.intensity.value = startIntensityABER;
        if (lensDistortion != null)
            lensDistortion.intensity.value = startIntensityLENS;

        for (int i = 0; i < bgms.Length; ++i)
        {
            // Level 0's track plays at full volume and all others are silenced.
            bgms[i].volume = i == 0 ? 1 : 0;
        }

        currentDistortion = 0;
    }
}
