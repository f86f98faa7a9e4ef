/*
 * Shows one dialogue panel with a speaker name, a portrait chosen by whether that name's task is
 * finished, and text, then hides it after five real-time seconds; the static Instance keeps a
 * single manager alive.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class DialogueManager : MonoBehaviour
{
    public GameObject dialoguePanel;
    public Image profilePicture;
    public TextMeshProUGUI NPC_name;
    public TextMeshProUGUI dialogueText;

    public Interactables currentSpeaker;
    
    public static DialogueManager Instance { get; private set; }

    void Awake()
    {
        if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
        Instance = this;
    }

    public void SetDialogue(string npcName, string text, Interactables speaker = null)
    {
        dialoguePanel.SetActive(true);

        NPC_name.text = npcName;
        MiniTask_SO task = GameManager.Instance.GetTask(npcName);
        profilePicture.sprite = task.isTaskFinished ? task.happySprite : task.sadSprite;
        dialogueText.text = text;

        currentSpeaker = speaker;

        // Stopping the earlier timer gives each new line its own full five seconds instead of
        // hiding early.
        StopAllCoroutines();
        StartCoroutine(HideInFiveSeconds());
    }

    IEnumerator HideInFiveSeconds()
    {
        yield return new WaitForSecondsRealtime(5f);
        DisablePanel();
    }

    public void DisablePanel()
    {
        dialoguePanel.SetActive(false);
        currentSpeaker = null;
    }
}
