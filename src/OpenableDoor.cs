/*
 * Swings its first child open on interaction unless a lock applies. The office door needs the task
 * named "Simon" finished. The boss door needs four freed NPCs and then triggers the win instead of
 * opening. Update relabels the office door once its task is done, and the boss door at six freed
 * NPCs.
 */
using DG.Tweening;
using UnityEngine;

public class OpenableDoor : Interactables
{
    GameObject doorObject;
    public bool isOfficeRoom;
    public bool isBossesDoor;

    void Awake()
    {
        doorObject = transform.GetChild(0).gameObject;
        if (isOfficeRoom)
            objectName = "locked";
        if (isBossesDoor)
            objectName = "locked. finish all your tasks";
    }

    public override void Interact(string heldItemId)
    {
        if (isOfficeRoom & GameManager.Instance.GetTask("Simon").isTaskFinished == false)
            return;

        if (isBossesDoor && !(GameManager.Instance.npcsFreed >= 4))
            return;
        
        if (isBossesDoor & GameManager.Instance.npcsFreed >= 4){
            GameManager.Instance.TriggerWinGame();
            return;
        }

        // Turns the panel by -90 degrees about its local Y axis over one second, then disables
        // this object's box collider.
        doorObject.transform.DORotate(Vector3.down * 90, 1f, RotateMode.LocalAxisAdd).SetEase(Ease.OutSine);
        GetComponent<BoxCollider>().enabled = false;
    }

    void Update()
    {
        if (isOfficeRoom && objectName != "open door" && GameManager.Instance.GetTask("Simon").isTaskFinished)
            objectName = "open door";
        if(isBossesDoor && objectName != "open door" && GameManager.Instance.npcsFreed >= 6)
            objectName = "open door";
    }
}
