/*
 * Each frame writes one counter, chosen by counterType, into this object's Text, reading from the
 * GameManager when the scene has one and otherwise from the MenuManager.
 */
using UnityEngine;
using UnityEngine.UI;

namespace LANRIDOR
{
    public class CounterUpdater : MonoBehaviour
    {

        public CounterType counterType;

        MenuManager mm;
        GameManager gm;
        bool isGame;
        Text text;

        void Start()
        {
            mm = FindObjectOfType<MenuManager>();
            gm = FindObjectOfType<GameManager>();
            // A GameManager's presence marks a gameplay scene; without one, every counter is read
            // from the menu manager.
            if (gm != null)
            {
                isGame = true;
            }

            text = GetComponent<Text>();
        }

        void Update()
        {
            if (counterType == CounterType.Score)
            {
                text.text = isGame ? gm.scores.ToString() : mm.scores.ToString();
            }
            else if (counterType == CounterType.Crystals)
            {
                text.text = isGame ? gm.crystals.ToString() : mm.crystals.ToString();
            }
            else if (counterType == CounterType.Xp)
            {
                text.text = isGame ? gm.xp.ToString() : mm.xp.ToString();
            }
        }
    }

}
