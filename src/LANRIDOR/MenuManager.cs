using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
//Menu Manager for holding functions for all button presses in the main menu
namespace LANRIDOR
{
	/// <summary>
	/// Runs the menu: seeds saved prefs, builds the level buttons, and handles the sound and
	/// control settings.
	/// </summary>
	public class MenuManager : MonoBehaviour {
	    // Очки
	    // Максимальный уровень

	    // Кристаллы 
	    // опыт (не используется)
	    // Основное меню (pmMainMenu)		

	    // Текстовое поле "Уровень загружается" 
	    // Текстовое поле, показывающее текущее кол-во очков
	    // Текстовое поле, показывающее текущее кол-во кристаллов
		// Панель, в которую входят кнопки игровых уровней

		// Кнопка вкл/выкл музыки
		// Спрайт музыкальной кнопки, которая говорит, что музыка сейчас включена
		// Спрайт музыкальной кнопки, которая говорит, что музыка сейчас выключена
		
    //--TRIGER SETTINGS--//

	    // Кнопка, запускающая уровень
    	// Текстовое поле, говорящее, что программа сейчас загружает уровень
    	// панель уровней
    	// Основная камера 
    	// Слушатель основной камеры

		// Кнопка, регулирующая звук

        
                [Header("IAP")]
                public GameObject iapMessage;
                public GameObject iapMessageGold;

        //--GAME PARAMETERS--//
    		[Header("Game Parameters")]
    		public int LevelMax = 6;
    		public int scores;
    		public int crystals;
    		public int xp;

  		//--GUI--//
    		[Header("GUI")]
    		public GameObject popupMainMenu;
    		public GameObject popupLevels;
    		public GameObject popupOptions;
    		public GameObject textLoading;
            public GameObject textLoadingLevel;
            public Text textScores;
    		public Text textCrystals;

    		public UnityEngine.UI.GridLayoutGroup panelLevel;
			public SwipePanelLevel panelLevelSwipe;

			public Image[] controlTypeImage;
    		

		//--GAME BUTTON FOR TURNING AUDIO ON/OFF--//
    		[Header("Button Audio On/Off")]
    		public Image imageSoundButton;
    		public Sprite soundEnabled;
    		public Sprite soundDisabled;
    		public Slider soundSlider;
    		public float soundValue;

    		//--GAME BUTTONS FOR CHOOSING A LEVEL IN THE LEVEL SELECTION--//
    		[Header("Buttons Select Level")]
    		public GameObject panelLevels;
    		public GameObject levelButton;
    		public LevelButton[] levelButtons;
    		[Header("Main")]
    		public Camera cameraMain;
    		public AudioListener cameraAudioListener;
			public AudioSource soundEffects;
			public AudioSource music;

				public bool soundOn;
    		public int controlType;

    		private float ftimer;

    		public void OpenGameURL(string sURL) {
        			Application.OpenURL(sURL);
    		}

    		 // Кнопка нажата "Выйти из игры"
    		public void btnQuit() {
        			// Выход из игры
        			Application.Quit();
    		}

    		 // Кнопка нажата "Старт" 
      		public void btnStart() {
          		        Time.timeScale = 1;
        			 // Если открыт только 1 уровень, то запускается этот уровень
	          	if (PlayerPrefs.GetInt("levelMax") == 1) {
	 	    		    PlayerPrefs.SetInt("levelCurrent", 1);
					    textLoading.SetActive(true);
				    	Application.LoadLevel("Game");
	           // Если открыто больше одного уровня, то в меню начнется выбор уровня для запуска
		} else {
		    	  popupMainMenu.SetActive(false);
			    popupLevels.SetActive(true);
		}
      		}

      		public void btnLevel(int n) {
        		// Функция, которая запускает начало уровня из меню
        		//Run when a level button is clicked at the main menu to load selected level...
        		Debug.Log("<color=yellow><b>Уровень " + n.ToString() + " загружен</b></color>");
        		Time.timeScale = 1;
        		PlayerPrefs.SetInt("levelCurrent", n);
                textLoadingLevel.SetActive(true);
        		Application.LoadLevel("Game");
      		}
		// Сохранение данных игрока
		public void PlayerPrefsLoad() {
		   // levelMax is overwritten on every menu load, so it always matches LevelMax from the
		   // inspector.
		   PlayerPrefs.SetInt("levelMax", LevelMax);

                   if (!PlayerPrefs.HasKey("sound")) {
			       PlayerPrefs.SetFloat("sound", 1); // 1 - звук включен
                    }
                   if (!PlayerPrefs.HasKey("scores")) {
                            PlayerPrefs.SetInt("scores", 0);
                   }
                   scores = PlayerPrefs.GetInt("scores");
                   if (!PlayerPrefs.HasKey("levelCurrent")) {
                            PlayerPrefs.SetInt("levelCurrent", 0);
                   }






            if (!PlayerPrefs.HasKey("levelStars1")) {
                            PlayerPrefs.SetInt("levelStars1", 0);
                   }





                   // An unseen level is stored as -1 (locked). A level cleared with stars unlocks
                   // the next one by raising it from -1 to 0.
                   for (int i = 1; i <= LevelMax; i++) {
                            if (!PlayerPrefs.HasKey("levelStars" + i.ToString())) {
                               PlayerPrefs.SetInt("levelStars" + i.ToString(), -1);
          		    } else {
                               if (PlayerPrefs.GetInt("levelStars" + i.ToString()) > 0 &&
                                                    i != PlayerPrefs.GetInt("levelMax")) {
                                                    if (PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()) == -1) {
                                                                         PlayerPrefs.SetInt("levelStars" + (i + 1).ToString(), 0);
                                                    }
                            }  

            }            
                   }

			// The button in the scene is level 1; clones give levels 2 to LevelMax. With LevelMax
			// 1 the array is never built, so LoadLevelButtons would fail.
			if (LevelMax != 1) {
				// Программа создает новый объект - левел-кнопка и ставит на панель слева 
				levelButtons = new LevelButton[LevelMax];
				levelButtons[0] = levelButton.GetComponent<LevelButton>();
				for (int i = 2; i <= LevelMax; i++) {
					GameObject clone = Instantiate(levelButton);
					clone.transform.SetParent(panelLevel.transform, false);
					clone.name = "btnLevel" + i.ToString();
					clone.GetComponent<LevelButton>().levelNumber = i;
					clone.GetComponent<LevelButton>().textLevelNumber.text = i.ToString();
					// Resets the scale, since parenting under a scaled layout can change it.
					clone.transform.localScale = new Vector3(1, 1, 1);
					levelButtons[i-1] = clone.GetComponent<LevelButton>();
				}
			}

			if (LevelMax <= 4) {
				// Если меньше или равно 4-м
				panelLevel.transform.position = panelLevel.transform.position + new Vector3(0, Screen.width / 10, 0);
				panelLevel.constraintCount = 1;
				panelLevel.childAlignment = TextAnchor.MiddleCenter;
				panelLevelSwipe.enabled = false;
			} else if (LevelMax <= 8) {
				// Если меньше или равно 8-ми
				panelLevel.constraintCount = 2;
				panelLevel.childAlignment = TextAnchor.MiddleCenter;
				panelLevelSwipe.enabled = false;
			} else if (LevelMax > 8) {
				// Если больше 8-ми
				panelLevel.constraintCount = 2;
				panelLevelSwipe.enabled = true;
				// For example, with a screen height of 900 and 10 levels: 1197 - 5*200 = 197. The
				// division LevelMax / 2 is integer division.
				panelLevelSwipe.leftBorderX = Screen.height * 1.33f - LevelMax / 2 * Screen.height / 4.5f;
			}
            		SetControlType(PlayerPrefs.GetInt("controlType", 0));
        	}

        	/// <summary>
        	/// Requires PlayerPrefsLoad to have filled levelButtons and the star keys first.
        	/// </summary>
        	public void LoadLevelButtons() {
			for (int i = 0; i < LevelMax; i++) {
				levelButtons[i].SetStars(PlayerPrefs.GetInt("levelStars" + (i + 1).ToString()));
			}
		}

		public void btnSoundOnOff() {
        		bool boolSound;
        		// Mutes by zeroing the slider and disabling the listener, and keeps the slider
        		// value in "sound" so unmuting restores it.
        		if ( PlayerPrefs.GetInt("soundOnOff") == 0) {
          			// Включить звук
            			PlayerPrefs.SetInt("soundOnOff", 1);
           			boolSound = true;
            			imageSoundButton.sprite = soundEnabled;
				soundSlider.value = PlayerPrefs.GetFloat("sound");
       			} else {
	  			// Выключить звук
                			PlayerPrefs.SetInt("soundOnOff", 0);
				PlayerPrefs.SetFloat("sound", soundSlider.value);
				boolSound = false;
				imageSoundButton.sprite = soundDisabled;
				soundSlider.value = 0;
      		}
      		cameraAudioListener.enabled = boolSound;
    	}

    	// = = = = = = = = = = = = = = = = = = = =  VOID AWAKE = = = = = = = = = = = = = = = = = = = =  //

    	void Awake() {
			    PlayerPrefsLoad();
	  }

		public void SaveSoundValue() {
			PlayerPrefs.SetFloat("sound", soundSlider.value);
		}

    	public void SetControlType(int n) {
			controlType = n;
			for (int i = 0; i < controlTypeImage.Length; i++) {
				controlTypeImage[i].color = new Color(1,1,1,0.25f);
			}
			// The saved index must be smaller than controlTypeImage.Length, or this throws.
			controlTypeImage[controlType].color = new Color(1,1,1,1);
			PlayerPrefs.SetInt("controlType", controlType);
    	}

		public void MissionsMode() {
  			PlayerPrefs.SetInt("MissionsMode", 1);
			SceneManager.LoadScene(1);
		}

		public void FreeMode() {
  			PlayerPrefs.SetInt("MissionsMode", 0);
			SceneManager.LoadScene(1);

		}

	}
	}
