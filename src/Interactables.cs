/*
 * Base of objects the player's ray can use; Interact gets the held item's name.
 */
using UnityEngine;

public abstract class Interactables : MonoBehaviour
{
    public string objectName;

    public abstract void Interact(string heldItemId);
}
