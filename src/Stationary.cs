/*
 * Base for fixed objects that pass each interaction, with the held item id, to their target NPC
 * and then to an overridable after-interaction hook.
 */
using System.Collections.Generic;
using UnityEngine;

public class Stationary : Interactables
{
    public NPCBase targetNPC;
    public List<GameObject> appearances;

    public override void Interact(string heldItemId)
    {
        targetNPC.OnTriggered(heldItemId);
        this.OnAfterInteract(heldItemId);
    }

    protected virtual void OnAfterInteract(string heldItemId) { }
}
