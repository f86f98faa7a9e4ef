/*
 * Turns this object to face the same way as the main camera each frame, after Update has run, so
 * its text stays readable.
 */
using TMPro;
using UnityEngine;

public class InfoCanvas : MonoBehaviour
{
    Camera mainCamera;
    public TextMeshProUGUI itemName;
    
    void Start()
    {
        mainCamera = Camera.main;
    }

    void LateUpdate()
    {
        if (mainCamera == null) return;
        transform.forward = mainCamera.transform.forward;
    }
}
