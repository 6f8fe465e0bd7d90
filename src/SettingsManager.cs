/*
 * Keeps sound-effect and music volumes in PlayerPrefs. Awake loads them and pushes them onto any
 * sliders. Each frame the slider values are read back, saved and applied to the listed audio
 * sources. Missing sliders or sources are skipped, so the saved values stay in force.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsManager : MonoBehaviour {
    static SettingsManager instance;

    public static SettingsManager Instance {
        get {
            // When no manager exists in the scene, a new object is created; its sliders and sources
            // are then unset, so Awake and Update skip them and keep the saved volumes.
            if (instance == null) {
                instance = FindObjectOfType<SettingsManager>();

                if (instance == null) {
                    instance = new GameObject("SettingsManager", typeof (SettingsManager)).GetComponent<SettingsManager>();
				}
			}

            return instance;
		}
	}

    [Header("GUI")]
    public Slider soundSlider;
    public Slider musicSlider;

    [Header("Sounds")]
    public AudioSource[] soundEffects;
    public AudioSource music;

    public float soundVolume = 1f;
    public float musicVolume = 1f;

    void Awake()
    {
        // Loading in Awake sets the sliders before the first Update reads them, so slider defaults
        // don't overwrite the saved volumes.
        LoadPlayerPrefs();
    }

	void Update ()
	{
	    if (soundSlider) soundVolume = soundSlider.value;
	    if (musicSlider) musicVolume = musicSlider.value;

	    // Written every frame, so the stored values track the current ones.
	    PlayerPrefs.SetFloat("soundVolume", soundVolume);
	    PlayerPrefs.SetFloat("musicVolume", musicVolume);

	    if (soundEffects != null)
	    foreach (AudioSource soundEffect in soundEffects)
	    {
	        soundEffect.volume = soundVolume;
	    }
	    if (music) music.volume = musicVolume;
	}

    void LoadPlayerPrefs()
    {
        // Missing keys default to full volume.
        soundVolume = PlayerPrefs.GetFloat("soundVolume", 1f);
        musicVolume = PlayerPrefs.GetFloat("musicVolume", 1f);

        if (soundSlider) soundSlider.value = soundVolume;
        if (musicSlider) musicSlider.value = musicVolume;

        
    }
}
