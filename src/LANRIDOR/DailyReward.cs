using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class DailyReward : MonoBehaviour
    {

        public Image[] dayImages;
        public Image todayImage;
        public int currentDay;

        void GetCurrentDay()
        {
            // Days since the first play, kept as a date, wrap over the day images.
            if (!PlayerPrefs.HasKey("firstPlayDate"))
            {
                PlayerPrefs.SetString("firstPlayDate", System.DateTime.Today.ToString("yyyy-MM-dd"));
            }
            System.DateTime firstPlay = System.DateTime.ParseExact(PlayerPrefs.GetString("firstPlayDate"), "yyyy-MM-dd", null);
            currentDay = (System.DateTime.Today - firstPlay).Days % dayImages.Length;
        }

        void Start()
        {
            //get current day and set images

            GetCurrentDay();

            // Needs at least one entry in dayImages, since currentDay indexes it directly.
            todayImage.sprite = dayImages[currentDay].sprite;
        }
    }
}
