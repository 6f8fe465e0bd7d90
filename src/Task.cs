/*
 * Holds one mission task. The constructor picks a type-specific target count and name, and
 * SetProgress adds counts of the matching type and reports the progress text to MissionManager. On
 * reaching the target it pays 50 money and calls Mission's NextTask. Activate ensures a target of
 * at least 1 and shows the starting progress.
 */
using System;
using UnityEngine;

[Serializable]
public class Task
{
    public string name;
    
    private bool completed;
    public bool Completed { get { return completed; } }

    public TaskType type;
    public int difficulty;
    public GameObject targetObject;
    public int neededProgress = 1;

    [SerializeField]
    private int progress;

    public Task(TaskType _type, int _difficulty)
    {
        difficulty = _difficulty;
        type = _type;

        switch (type)
        {
            case TaskType.PoopHuman:
                // Integer Random.Range excludes the upper bound, so difficulty 4 gives 1 to 3;
                // Activate later raises any target below 1.
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                name = "Poop on " + neededProgress + " human";
                break;
            case TaskType.PoopDog:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                name = "Poop on " + neededProgress + " dog";
                break;
            case TaskType.FeedChild:
                name = "Feed Child";
                neededProgress = 1;
                break;
            case TaskType.BuildNest:
                neededProgress = UnityEngine.Random.Range(1, difficulty);
                name = "Build " + neededProgress + " nest";
                break;
        }
    }

    public void ResetProgress()
    {
        progress = 0;
    }

    public bool SetProgress(TaskType progressType, int count)
    {
        if (type == progressType)
        {
            progress += count;
        }

        // Runs for every type, so events for other tasks still refresh the display without adding
        // progress.
        MissionManager.Instance.SetProgress(name, progress + "/" + neededProgress);

        // Reaching the target pays 50 and moves on through NextTask; the return value tells the
        // caller the task finished.
        if (progress >= neededProgress)
        {
            LANRIDOR.GameManager.Instance.AddMoney(50);
            Mission.Instance.NextTask();
            return true;
        }

        return false;
    }

    public Task Activate()
    {
        if (neededProgress < 1)
        {
            neededProgress = 1;
        }

        SpawnObjects();
        // A zero update of type None changes no count but shows the name and the current progress
        // against neededProgress.
        SetProgress(TaskType.None, 0);
        return this;
    }

    void SpawnObjects()
    {
    }
}
