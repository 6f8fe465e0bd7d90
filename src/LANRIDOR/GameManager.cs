/*
 * Drives the in-game flow: button handlers pause or resume by setting Time.timeScale and then call
 * SetGameState, which shows only the UI panels tied to the new state. Scores are read from
 * PlayerPrefs in Awake, and Buy, AddMoney and Reward write each change back to PlayerPrefs and to
 * UIController, so the saved value and the display stay in step. Win and Lose freeze time and
 * switch panels, and Win also grades the level into stars. Scene changes set timeScale back to 1
 * first, because the pause, shop and map screens leave it at 0.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using LANRIDOR;

namespace LANRIDOR
{
public class GameManager : MonoBehaviour {

  static GameManager instance;

  /// <summary>
  /// Looked up once with FindObjectOfType and then cached; it stays null when no GameManager is in
  /// the scene.
  /// </summary>
  public static GameManager Instance {
     get {
       if ( instance == null ) instance = GameObject.FindObjectOfType<GameManager>();
       return instance;
     }
  }

  public StatBar ChildBar;

  public GameState state;

  /// <summary>
  /// Ties a game state to the objects that SetGameState turns on for it.
  /// </summary>
  [System.Serializable]
  public class Panel {
    public GameState state;
    public GameObject[] gameObjects;
    public Vector2 initialSize;
  }

  public Panel[] panels;

  [Header("Game Parameters")]
  public int ScoresOnCurrentLevel;
  public int scores;
  public int crystals;
  public int xp;

  [Header("GUI")]
  public GameObject[] starsEnabled;
  public GameObject[] starsDisabled;
  public GameObject noMoneyPanel;
  public GameObject loadingPanel;
  public Text infoText;
  Coroutine infoCoroutine;
  public Text textScores;
  [Header("Main Camera")]
  public Camera cameraMain;    
  public AudioListener cameraAudioListener;
  [Header("Sounds")]
  public AudioSource soundEffects;
  public AudioSource music;

  public Transform mapMarksContainer;

  public GameObject rootTut;
  public void OpenGameURL(string sURL) {
    Application.OpenURL(sURL);
  }
  // Кнопка нажата "Начать игру сначала"
  public void ButtonRestart()
  {

    loadingPanel.SetActive(true);
    MissionManager.Instance.Restart();
    // The ability step is skipped when GetAbility finds no MakeChildAbility on the player.
    MakeChildAbility makeChild = Player.Instance.GetAbility<MakeChildAbility>();
    if (makeChild != null)
      makeChild.Restart();

    // Time.timeScale is global and survives scene loads, so a level reloaded from a paused screen
    // would otherwise start frozen.
    Time.timeScale = 1;
    Application.LoadLevel("Game");
  }
  // Кнопка нажата "Следующий уровень"
  public void ButtonNextLevel() {

    Debug.Log("<color=yellow><b>Уровень " + (PlayerPrefs.GetInt("levelCurrent")+1).ToString() + " загружен</b></color>");
    Time.timeScale = 1; 
    // The level only advances while below levelMax: with levelCurrent 6 and levelMax 6, the same
    // level reloads.
    if (PlayerPrefs.GetInt("levelCurrent") < PlayerPrefs.GetInt("levelMax")) {
      PlayerPrefs.SetInt("levelCurrent", PlayerPrefs.GetInt("levelCurrent") + 1) ;
    }
    Application.LoadLevel("Game");
  }
  // Звуки
  public void SoundPlay(string s) {
    // The object named s must exist and carry an AudioSource.
    GameObject.Find(s).GetComponent<AudioSource>().Play();
  }
  // Кнопка нажата "В главное меню"
  public void ButtonMainMenu() {

    loadingPanel.SetActive(true);
    Time.timeScale = 1;
    Application.LoadLevel("Menu");
  }
  // Кнопка нажата "Пауза" 
  public void ButtonPause(bool pauseOn) {
    if (pauseOn) {
      // A timeScale of zero stops scaled time, so gameplay freezes while the pause panel is up.
      Time.timeScale = 0;
      GBNHZshow.Instance.Show("pause");
      SetGameState(GameState.Pause);
    } else {
      Time.timeScale = 1;
      SetGameState(GameState.Game);
    }
  }

  // Кнопка нажата "Магазин" 
  public void ButtonShop(bool shopOn) {
    if (shopOn) {
      Time.timeScale = 0;
      SetGameState(GameState.Shop);
    } else {
      Time.timeScale = 1;
      SetGameState(GameState.Game);
    }
  }

  public void TutClose() {
    Time.timeScale = 1;
    SetGameState(GameState.Game);
  }

  // Кнопка нажата "Карта уровня" 
  public void ButtonMap(bool mapOn) {
    if (mapOn) {
      Time.timeScale = 0;
      GBNHZshow.Instance.Show("entermap");
      SetGameState(GameState.Map);
    } else {
      Time.timeScale = 1;
      SetGameState(GameState.Game);
    }
  }

  // ПОБЕДА НА УРОВНЕ
  public void Win() {

      Time.timeScale = 0;
      int stars = 0;
      // The level score is added to the saved total on every win.
      PlayerPrefs.SetInt("scores", PlayerPrefs.GetInt("scores")+ScoresOnCurrentLevel);
      SetGameState(GameState.Win);
      // Example: 350 points gives 3 stars, 250 gives 2, and anything under 200 gives 1, so at
      // least one star is always lit.
      if (ScoresOnCurrentLevel >= 300) {
	        stars = 3;
      } else if (ScoresOnCurrentLevel >= 200) {
	        stars = 2;
      } else {
	        stars = 1;
      }
      // The first stars slots show lit stars and the rest show empty ones, so both arrays need at
      // least three entries.
      for (int i = 0; i < stars; i++) {
	       starsEnabled[i].SetActive(true);
	       starsDisabled[i].SetActive(false);
      }
      for (int i = stars; i < 3; i++) {
	       starsEnabled[i].SetActive(false);
	       starsDisabled[i].SetActive(true);
      }
      // The saved grade per level only rises: replaying a 3-star level for 2 stars keeps 3.
      if (PlayerPrefs.GetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString()) < stars) {
	      PlayerPrefs.SetInt("levelStars" + PlayerPrefs.GetInt("levelCurrent").ToString(), stars);
      }

  }

  // ПОРАЖЕНИЕ НА УРОВНЕ
  public void Lose() {
    Time.timeScale = 0;
    SetGameState(GameState.Lose);
    GBNHZshow.Instance.Show("lose");
  }

  void Awake() {
    // The level score starts at zero each time the scene loads, while the running total is read
    // back from PlayerPrefs.
    ScoresOnCurrentLevel = 0;
    scores = PlayerPrefs.GetInt("scores");
    UIController.Instance.SetMoney(scores);
  }

  void Start()
  {
    // On first launch the tutorial shows with time frozen, and TutClose later resumes play. The
    // tut key is written only when a tutorial object exists.
    if (!PlayerPrefs.HasKey("tut"))
    {
      Time.timeScale = 0;
      if(rootTut)
      {
        rootTut.SetActive(true);
        PlayerPrefs.SetInt("tut", 1);
      }
      
    }
    else
    {
      if(Application.loadedLevel != 0)
      {
       rootTut.SetActive(false);
      }

      SetGameState(GameState.Game);
    }
  }



  public enum GameState {
    Game,
    Pause,
    Shop,
    Win,
    Lose,
    Map
  }

  /// <summary>
  /// Spends only when the total covers the price, and equality is allowed: 100 with a price of 100
  /// leaves 0. Otherwise nothing changes, the no-money panel opens and false is returned.
  /// </summary>
  public bool Buy(int price)
  {
    if ( scores >= price ) {
      scores -= price;
      PlayerPrefs.SetInt("scores",scores);
      UIController.Instance.SetMoney(scores);
      return true;
    }

    noMoneyPanel.SetActive(true);
    return false;
  }


  public void AddMoney( int add ) { 
    scores += add;
    PlayerPrefs.SetInt("scores", scores);
    UIController.Instance.SetMoney(scores);
  }
  /// <summary>
  /// Makes the same update as AddMoney: the total grows, is saved and is shown.
  /// </summary>
  public void Reward( int reward ) { 
    scores += reward;
    PlayerPrefs.SetInt("scores", scores);
    UIController.Instance.SetMoney(scores);
  }

    public void SetGameState(GameState _state) {
      state = _state;
      // Every listed object is set active exactly when its panel's state matches. An object listed
      // under several panels ends with the last panel's choice, and null entries are skipped.
      foreach( Panel panel in panels ) {
        foreach( GameObject go in panel.gameObjects ) {
          if(go != null) {
            go.SetActive( panel.state == state );
          }
        }
      }
    }

    public void HideAll(float duration) {
      StartCoroutine(HideAllCoroutine(duration));
    }

    IEnumerator HideAllCoroutine(float duration) {
      float time = Time.realtimeSinceStartup + duration;
      while (time > Time.realtimeSinceStartup) {
          yield return 0;
      }
    }

    public void Resurrect() {
      // Expects the player to have a Health ability.
      SetGameState(GameState.Game);
      Time.timeScale = 1;
      Health h = Player.Instance.GetAbility<Health>();
      h.Resurrect();
    }

    public void ShowInfo(string info) {
      // Stopping the earlier message coroutine keeps two fades from writing infoText at once and
      // restarts the timing for the new text.
      if ( infoCoroutine != null ) {
          StopCoroutine(infoCoroutine);
      }
      infoCoroutine = StartCoroutine(ShowInfoCoroutine(info));
    }

    IEnumerator ShowInfoCoroutine(string info) {
      infoText.text = info;
      Color color = Color.white;
   
      infoText.color = color;
      // A realtime wait, so messages still time out while timeScale is 0.
      yield return new WaitForSecondsRealtime(3);
      float time = Time.realtimeSinceStartup;
      while (time + 1 > Time.realtimeSinceStartup && color.a > 0) {
        // Alpha falls linearly over one second: 0.25 s into the fade it is 0.75.
        color.a = time + 1f - Time.realtimeSinceStartup;
        infoText.color = color;
        yield return 0;
      }

    }

}
}
