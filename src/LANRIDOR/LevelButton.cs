using UnityEngine;
using UnityEngine.UI;
namespace LANRIDOR
{
/// <summary>
/// Shows one level tile as either locked (-1) or open with 0 to 3 stars.
/// </summary>
public class LevelButton : MonoBehaviour {
        // Номер уровня. В левом верхнем углу кнопки цифрами написан номер уровня
        // Текстовое поле, в котором написан номер уровня
        // Спрайт кнопки, если уровень открыт
        // Спрайт кнопки, если уровень заблокирован
        // Объект замка, используется при блокировке уровня

        // Номер уровня
        // Объект - окошко, с текстом "reward for completing previous level"
        // Окошко задания
        // Объект, соединяющий звезды
        // Звезды, если уровень открыт
        // звезды, если уровень закрыт
        // Переменная для хранения находится ли уровень в этом булевом массиве


        // Функция, запускает определенный уровень
        //Here we set which level to start when this level button is clicked
        public int levelNumber;
        public Text textLevelNumber;
        public Sprite spriteButtonOpened;
        public Sprite spriteButtonLocked;
        public Image locker;
        public GameObject needInfo;
        public GameObject buyLevel;
        public GameObject starsBack;
        public GameObject[] starsOpened;
        public GameObject[] starsLocked;
        public bool[] needInfoFlags;
        public bool[] buyLevelFlags;
        public void LoadLevel() {
		Time.timeScale = 1; 
		PlayerPrefs.SetInt("levelCurrent", levelNumber);
		Debug.Log("<color=yellow><b><i>Уровень " + levelNumber.ToString() + " загружен</i></b></color>");

		Application.LoadLevel("Game");
	}

	public void SetStars(int n) {
		// -1 means locked: the button is disabled and the star row hidden.
		if (n == -1) {
			starsBack.SetActive(false);
			needInfo.SetActive(false);
			buyLevel.SetActive(false);
			
			// The flag arrays are indexed from zero while levelNumber starts at 1, so each needs
			// at least levelNumber entries.
			if(needInfoFlags[levelNumber - 1])
			    needInfo.SetActive(true);
			
			if (buyLevelFlags[levelNumber - 1])
			    buyLevel.SetActive(true);
			
			GetComponent<Image>().sprite = spriteButtonLocked;
			
			for (int i = 0; i < 3; i++) {
				starsOpened[i].SetActive(false);
				starsLocked[i].SetActive(false);
			}
			
			GetComponent<Button>().enabled = false;
			textLevelNumber.text = string.Empty;
		} else {
			locker.GetComponent<Image>().enabled = false;
			needInfo.SetActive(false);
			buyLevel.SetActive(false);
			
			GetComponent<Image>().sprite = spriteButtonOpened;
			
			// n must be between 0 and 3; a higher value goes past the star arrays.
			for (int i = 0; i <= n - 1; i++) {
				starsLocked[i].SetActive(false);
			}
			
			for (int i = 0; i < n; i++) {
				starsOpened[i].SetActive(true);
			}
			
			for (int i = n; i < 3; i++) {
				starsOpened[i].SetActive(false);
			}
			
			textLevelNumber.text = levelNumber.ToString();
		}
	}
}


}
