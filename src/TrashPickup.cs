/*
 * Hides this trash on any interaction, whatever is held, and notifies henryNpc.
 */
using UnityEngine;

public class TrashPickup : Interactables
{
    public Henry henryNpc;

    public override void Interact(string heldItemId)
    {
        gameObject.SetActive(false);
        henryNpc.OnTrashCollected();
    }
}
