/*
 * Links mission state to the UI. It reads from PlayerPrefs whether missions mode is on, and only
 * in that mode forwards restart and reset requests to Mission.Instance. SetProgress shows a task
 * name and progress text that stay opaque for three seconds and then fade over one real-time
 * second. Task.SetProgress calls SetProgress, so every progress update restarts the fade.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MissionManager : MonoBehaviour {
    static MissionManager instance;

    /// <summary>
    /// Finds the scene instance on first access and caches it; the result is null if the scene has
    /// none.
    /// </summary>
    public static MissionManager Instance {
        get {
            if (instance == null)
                instance = FindObjectOfType<MissionManager>();

            return instance;
        }
    }

    public TaskType[] availableTasks;

    public Mission currentMission;

    public Text missionName;
    public Text pauseMissionName;
    public Text anountKilledText;

    public GameObject arrow;

    public bool missionMode;

	void Awake ()
	{
	    // Missions mode is on only when the stored value is exactly 1; a missing key reads as 0,
	    // so free play is the default.
	    missionMode = PlayerPrefs.GetInt( "MissionsMode" ) == 1;
	    if (!missionMode)
	    {
            pauseMissionName.text = "Free play";
	    }

	}

	void Start () {
		
	}

	void Update () {
		
	}

    public void Restart()
    {
        if (missionMode)
        {
            Mission.Instance.Restart();
        }
    }

    public void Reset()
    {
        if (missionMode)
        {
            // The loop starts at index 1, so the first task's progress is kept; currentTask is
            // then set to 0 before NextTask picks the task to show.
            for (int i = 1; i < Mission.Instance.tasks.Count; i++)
            {
                Mission.Instance.tasks[i].ResetProgress();
            }
            Mission.Instance.currentTask = 0;
            Mission.Instance.NextTask();
        }
    }

    Coroutine missionInfoFadeCoroutine;
    public void SetProgress( string _missionName, string _progress )
    {
        if (!missionMode)
            return;

        missionName.text = _missionName;
        pauseMissionName.text = _missionName;
        anountKilledText.text = _progress;

        // Stopping the running fade first keeps two coroutines from writing the colour at once.
        if (missionInfoFadeCoroutine != null)
        {
            StopCoroutine(missionInfoFadeCoroutine);
        }

        missionInfoFadeCoroutine = StartCoroutine(MissionInfoFadeCoroutine());
    }

    IEnumerator MissionInfoFadeCoroutine()
    {
        Color color = Color.white;
        missionName.color = color;

        yield return new WaitForSeconds(3f);

        // The three-second wait uses scaled time, but this loop uses real time, so the fade still
        // finishes while time is slowed; alpha falls from 1 to 0 as t + 1 minus the current time
        // shrinks.
        for (float t = Time.realtimeSinceStartup; t + 1f > Time.realtimeSinceStartup; )
        {
            color.a = t + 1f - Time.realtimeSinceStartup;
            missionName.color = color;
            yield return 0;
        }
    }
}
