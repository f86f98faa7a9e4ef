/*
 * One NPC's task, found by npcName, with lines for before and after and a finished flag.
 */
using UnityEngine;

public class MiniTask_SO : ScriptableObject
{
    public string npcName;
    public string requiredItem;
    public string taskDialogue;
    public string finishedDialogue;
    public Sprite happySprite;
    public Sprite sadSprite;
    public bool isTaskFinished;
}
