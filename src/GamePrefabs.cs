using UnityEngine;

// Доступ к префабам - любым.
public class GamePrefabs : MonoBehaviour {
    static GamePrefabs instance;
    public GameObject[] bots;
    public GameObject[] allys;
    public GameObject[] cage;
    public GameObject[] bosses;
    public GameObject makeChildParticles;
    public GameObject childBot;
    public GameObject childGrowUpParticles;
    public GameObject mapMark;
    public GameObject egg;
    public static GamePrefabs Instance {
     get {
       if ( instance == null ) instance = FindObjectOfType<GamePrefabs>();
       return instance;
     }
  }
	// Use this for initialization
	void Start () {
      
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
