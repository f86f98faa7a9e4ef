/*
 * Henry's task ends through trash pickups, finishing once when trashCount reaches zero.
 */
using UnityEngine;

public class Henry : NPCBase
{
    public int trashCount;

    public void OnTrashCollected()
    {
        trashCount--;
        if (trashCount <= 0 && !GameManager.Instance.GetTask(name).isTaskFinished)
            FinishTask();
    }
}
