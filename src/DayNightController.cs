/*
 * Swings skybox exposure and ambient intensity on a cosine over time and flags night while
 * exposure is below its default; Instance finds the scene's controller lazily.
 */
using UnityEngine;

public class DayNightController: MonoBehaviour{
    static DayNightController instance;

    public static DayNightController Instance {
        get {
            if (instance == null) instance = FindObjectOfType<DayNightController>();
            return instance;
        }
    }

    public bool isNigth;

    float DayFrequency;
    float DayLength = 360;
    float exposure;
    float defaultExposure = 0.8f;
	void Start () {
        // Half a cycle per DayLength seconds, so exposure runs from 1.1 down to 0.5 and back every
        // 720 seconds.
        DayFrequency = Mathf.PI / DayLength;
    }
    void Update()
    {
        exposure = defaultExposure + Mathf.Cos(Time.time * DayFrequency) * 0.3f;
        RenderSettings.skybox.SetFloat("_Exposure", exposure);
        RenderSettings.ambientIntensity = exposure;
        isNigth = exposure < defaultExposure;
    }
}
