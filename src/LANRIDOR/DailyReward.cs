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
            // Always zero, so the first day image is always the one shown.
            currentDay = 0;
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
