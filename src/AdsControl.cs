using System.Collections;
using UnityEngine;
using LANRIDOR;

/// <summary>
/// Persistent singleton that decides when interstitial ads are shown.
/// </summary>
public class AdsControl : MonoBehaviour
{

	private int countPauses;
	private int countUpgrades;
	private int countWinLose;

    private static AdsControl _instance;
	private float lastAds;

    public static AdsControl Instance
    {
        get
        {
            if (_instance == null)
            {
                // The instance is found in the scene, or created if none exists.
                _instance = FindObjectOfType<AdsControl>();

                if (_instance == null)
                {
                    _instance = new GameObject("AdsControl", typeof(AdsControl)).GetComponent<AdsControl>();
                }
            }

            return _instance;
        }
    }
	
	private Health playerHealth;
	// Use this for initialization
	void Start ()
	{
        DontDestroyOnLoad(gameObject);

	    countWinLose = PlayerPrefs.GetInt("countWinLose", 0);
		playerHealth = Player.Instance.GetAbility<Health>();
	}

	void Awake()
	{
        if (_instance == null)
        {
            _instance = this;
        }
        else if (_instance != this)
        {
            // A reloaded scene's copy, which that scene's buttons call, takes over from the kept
            // one with its ad clock, so a reload brings no ad early.
            lastAds = _instance.lastAds;
            Destroy(_instance.gameObject);
            _instance = this;
        }
	}
	
	public void CountPauses()
	{
	}

	public void CountUpgrades()
	{
        // Cycles 0, 1, 2, 3, then back to 0.
        if (countUpgrades == 3)
        {
            countUpgrades = 0;
        }
        else
        {
            countUpgrades++;
        }
	}

	public void CountMaps()
	{
if(MissionManager.Instance.missionMode){
			int mapsCount = PlayerPrefs.GetInt("mapOpensCount", 0) + 1;

		// The ad fires only on the seventh map open in mission mode. The saved count keeps rising
		// afterwards, so this happens once.
		if (mapsCount == 7) {
			ShowAds();
		}
			PlayerPrefs.SetInt ("mapOpensCount", mapsCount);
		}
	}

    public void CountWinLose()
    {
        // Cycles 0, 1, 2 and saves each step, so the cycle survives restarts.
        if (countWinLose == 2)
        {
            countWinLose = 0;
            PlayerPrefs.SetInt("countWinLose", countWinLose);
        }
        else
        {
            countWinLose++;
            PlayerPrefs.SetInt("countWinLose", countWinLose);
        }
    }

	private void ShowAds()
	{
		lastAds = Time.realtimeSinceStartup;
		GBNHZshow.Instance.Show("missiontrigger1");
	}
	public void Update(){
		// An ad is shown every 180 s of unscaled real time, but only if the player has taken no
		// damage in the last 10 s of game time (Health stamps lastDamage with Time.time). Because
		// lastAds starts at 0, the first ad can come 180 s after launch.
		if(lastAds+180 < Time.realtimeSinceStartup && playerHealth.lastDamage +10 < Time.time){
			ShowAds();
		}
	}

	public void ShowDelayedAds(float delay)
	{
        StartCoroutine(ShowDelayedAdsCoroutine(delay));
	}

	IEnumerator ShowDelayedAdsCoroutine(float delay)
	{
        yield return new WaitForSeconds(delay);
		ShowAds();
	}
}
