/*
 * Talking to an NPC finishes its task if the held item equals the required one, then shows the
 * task or finished line. Finishing marks the task, counts one freed NPC and unlocks the next
 * audio.
 */
using UnityEngine;

public class NPCBase : Interactables
{
    public override void Interact(string heldItemId)
    {
        OnTriggered(heldItemId);
    }

    public void OnTriggered(string heldItemId)
    {
        MiniTask_SO task = GameManager.Instance.GetTask(name);
        // An empty requiredItem, as for Henry, never matches; the line chosen below already
        // reflects a finish made just now.
        if (!task.isTaskFinished && !string.IsNullOrEmpty(task.requiredItem) && heldItemId == task.requiredItem)
            FinishTask();

        DialogueManager.Instance.SetDialogue(name, task.isTaskFinished ? task.finishedDialogue : task.taskDialogue, this);
    }

    protected void FinishTask()
    {
        GameManager.Instance.GetTask(name).isTaskFinished = true;
        GameManager.Instance.npcsFreed++;
        AudioManager.Instance.UnlockNextAudio();
    }
}
