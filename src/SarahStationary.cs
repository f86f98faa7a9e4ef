/*
 * Publishes itself in a static field only while the base interaction runs, then clears it.
 */
using UnityEngine;

public class SarahStationary : Stationary
{
    public static Stationary lastInteracted;

    public override void Interact(string heldItemId)
    {
        lastInteracted = this;
        base.Interact(heldItemId);
        lastInteracted = null;
    }
}
