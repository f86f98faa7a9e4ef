/*
 * Starts with its light off and its USB object hidden; the first interaction shows both, and later
 * ones do nothing.
 */
using UnityEngine;

public class LightSwitch : Stationary
{
    public GameObject usbObject;
    public Light roomLight;
    bool isOn;
    void Start()
    {
        if (roomLight != null) roomLight.enabled = false;
        if (usbObject != null) usbObject.SetActive(false);
    }
    /// <summary>
    /// This overrides Interact fully, so unlike the base class it does not notify the target NPC.
    /// </summary>
    public override void Interact(string heldItemId)
    {
        if (!isOn)
        {
            isOn = true;
            if (roomLight != null)
                roomLight.enabled = true;
            if (usbObject != null)
                usbObject.SetActive(true);
        }
    }
}
