/*
 * Runs a chain of tasks in mission mode. Start restores the saved task index for this object's
 * name, generates tasks until that index exists and activates it. Progress routes counts into the
 * current task, and NextTask moves on and saves the new index. Restart only zeroes the saved
 * index, which the next Start reads.
 */
using UnityEngine;
using System.Collections.Generic;
using Random = UnityEngine.Random;

public class Mission : MonoBehaviour {
    static Mission instance;

    public bool generate;

    public List<Task> tasks;
    public int currentTask;

    GamePrefabs gamePrefabs;

    public static Mission Instance {
     get {
       if ( instance == null ) instance = FindObjectOfType<Mission>();
       return instance;
     }
    }

    public static bool Progress(TaskType progressType, int count) {
        if (!MissionManager.Instance.missionMode) return false;
        // Returns false outside mission mode or when no task sits at currentTask; otherwise it
        // returns what the task's SetProgress reports.
        return Instance.currentTask < Instance.tasks.Count && Instance.tasks[Instance.currentTask].SetProgress(progressType, count);
    }

    void Start()
    {
        if (!MissionManager.Instance.missionMode) return;
        gamePrefabs = GamePrefabs.Instance;

        if (generate) Generate();

        // Each mission saves under its own object name, and a missing key reads as 0.
        currentTask = PlayerPrefs.GetInt("Mission_" + name + "_progress");

        // Example: a saved index of 3 with one task generates three more.
        while (currentTask >= tasks.Count)
            Generate();

        tasks[currentTask].Activate();
    }

    public void Restart()
    {
        PlayerPrefs.SetInt("Mission_" + name + "_progress", 0);
    }

    void SpawnBosses() {
        List<Transform> spawns = new List<Transform>();
        // Repeated spawn points are redrawn, so five distinct points are used and bossSpawns needs
        // at least five.
        for (int i = 0; i < 5; i++) {
            Transform t = GamePointsManager.Instance.bossSpawns.RandomItem();
            while (spawns.Contains(t)) {
                t = GamePointsManager.Instance.bossSpawns.RandomItem();
            }
            spawns.Add(t);
            Instantiate(GamePrefabs.Instance.bosses.RandomItem(), 
                t.position, Quaternion.identity);
        }
    }

    void Generate() {
        int difficulty = PlayerPrefs.GetInt("difficulty", 1);
        TaskType prevTask = TaskType.None;
        TaskType newTask = TaskType.None;
        while (newTask == TaskType.None || newTask == prevTask)
        {
            newTask = MissionManager.Instance.availableTasks.RandomItem();
        }
        // Task size is the truncated square root of difficulty: 5 gives 2.
        tasks.Add(new Task(newTask, (int)Mathf.Sqrt(difficulty)));
        prevTask = newTask;
    }

    public void NextTask()
    {
        currentTask++;
        // Counts every finished task across sessions.
        var numTasksForAds = PlayerPrefs.GetInt("tasksCountAds") + 1;
        PlayerPrefs.SetInt("tasksCountAds", numTasksForAds);

        PlayerPrefs.SetInt("Mission_" + name + "_progress", currentTask);

        // Once the list runs out, one more task is generated before it is activated.
        if (currentTask >= tasks.Count)
            Generate();
        tasks[currentTask].Activate();
    }
}
