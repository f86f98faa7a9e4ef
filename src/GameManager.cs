using System.Collections.Generic;
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public List<MiniTask_SO> tasks;
    public int npcsFreed;
    public GameObject winScreen;
    public SceneDistorter sceneDistorter;
    public Rewinder rewinder;
    public float loopDuration = 180f;
    float loopTime;
    int level;

    public static GameManager Instance { get; private set; }

    void Awake()
    {
        // Keeps one shared GameManager holding the task list and the freed count, and runs a timed
        // loop: as loopTime grows, the scene distortion rises in numberOfLevels even steps, and
        // once loopDuration is reached every task's finished flag is cleared, the distortion is
        // reset, the rewinder runs and Update stops. Winning shows winScreen and also stops
        // Update.
        if (Instance != null && Instance != this)
            {
                Destroy(gameObject);
                return;
            }
        Instance = this;
    }

    public MiniTask_SO GetTask(string npcName)
    {
        return tasks.Find(task => task.npcName == npcName);
    }

    public void TriggerWinGame()
    {
        winScreen.SetActive(true);
        enabled = false;
    }

    void Update()
    {
        loopTime += Time.deltaTime;
        if (loopTime >= loopDuration)
        {
            foreach (MiniTask_SO task in tasks)
                task.isTaskFinished = false;
            sceneDistorter.ResetDistortion();
            rewinder.Rewind();
            enabled = false;
            return;
        }

        // If numberOfLevels were 4, loopTime 100 gives (int)(100 / 180 × 4) = 2, so Distort(2)
        // runs once, on the frame loopTime first passes 90.
        int reached = (int)(loopTime / loopDuration * sceneDistorter.numberOfLevels);
        if (reached > level)
        {
            level = reached;
            sceneDistorter.Distort(level);
        }
    }
}
