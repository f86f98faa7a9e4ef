/*
 * Adds an explosion effect to this object once, on the first interaction after the target NPC's
 * task is finished.
 */
using UnityEngine;

public class ComputerTask : Stationary
{
    bool exploded = false;
    protected override void OnAfterInteract(string heldItem)
    {
        if (!GameManager.Instance.GetTask(targetNPC.name).isTaskFinished || exploded)
            return;
        
        exploded = true;
        gameObject.AddComponent<VFXExplosion>();
    }
}
