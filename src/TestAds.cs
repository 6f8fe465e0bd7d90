/*
 * Loading screen that waits on two callbacks. It asks LANRIDORCloud to fetch a book and registers
 * a load listener with GBNHZinit. A status line is appended as each one reports back, and the
 * panel hides only once both flags are set. Each row of the book's "characters" sheet is printed
 * as one line.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TestAds : MonoBehaviour
{
    [SerializeField]
    private GameObject loadingPanel;

    [SerializeField]
    private Text charText;

    [SerializeField]
    private string bookId;

    private bool adsLoaded;
    private bool balanceLoaded;

    private void Start()
    {
        loadingPanel.SetActive(true);
        LANRIDORCloud.FetchBook(bookId, OnLoad);
        // Removed in OnDestroy so the listener is not called on this object after it is destroyed.
        GBNHZinit.AddOnLoadListener(OnAdsLoad);
        charText.text = "Загрузка данных..\n";
    }

    void OnDestroy()
    {
        GBNHZinit.RemoveOnLoadListener(OnAdsLoad);
    }
    private void OnAdsLoad(bool ok)
    {
        charText.text += ok ? "Загружены данные по Crosspromo и Youtube\n" : "Не загружены данные по Crosspromo и Youtube\n";
        adsLoaded = true;

        // Whichever callback arrives second hides the panel; the first only sets its own flag.
        if (balanceLoaded) loadingPanel.SetActive(false);
    }

    private void OnLoad(string id, bool succsess)
    {
        // Callbacks for other book ids are ignored.
        if (id == bookId)
        {
            CharInfo[] charInfos = LANRIDORCloud.ReadSheet<CharInfo>(bookId, "characters");
            // A null sheet still counts as loaded, so the panel can close with no data shown.
            if (charInfos != null)
            {
                charText.text += succsess ? "Облако доступно\nЗагружены данные из <b>облака</b>\n" : "<color=red>Облако недоступно</color>\nЗагружены данные из <b>файла</b>\n";
                for (int i = 0; i < charInfos.Length; i++)
                {
                    // Each row shows the index, the name, the age in parentheses and the health in
                    // red rich text.
                    charText.text += i + " - " + charInfos[i].name + " (" + charInfos[i].age + ") <color=red>" + charInfos[i].health + "</color>\n";
                }
            }
            else charText.text += succsess ? "Облако доступно\nДанных нет\n" : "<color=red>Облако недоступно</color>\nДанных в файле нет\n";
            balanceLoaded = true;

            if (adsLoaded) loadingPanel.SetActive(false);
        }
    }

    public void Restart()
    {
        loadingPanel.SetActive(true);
        // Shows the panel again while build index 0 loads.
        SceneManager.LoadScene(0);
    }
    public void Reward()
    {
        charText.text = "Reward\n";
    }
    [System.Serializable]
    public class CharInfo
    {
        public string name;
        public int age;
        public float health;
    }
}
