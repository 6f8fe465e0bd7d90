/*
 * Drives a dropped projectile. On enable it detaches from its parent and falls fast. On its first
 * collision it pays a reward for animal-tagged targets and advances mission tasks by the target's
 * name. It then leaves a copy of the shit prefab stuck to whatever it hit, moves itself back under
 * the object named Player, resets its local transform and deactivates, ready to be enabled for the
 * next drop.
 */
using UnityEngine;

namespace LANRIDOR
{
    public class PopCrush : MonoBehaviour
    {
        public GameObject shit;
        private Vector3 initPosition;
        public GameObject rewardText;
        private Rigidbody rb;
        private const int poopReward = 100;
        private void Awake()
        {
            rb = GetComponent<Rigidbody>();
        }

        // Use this for initialization
        private void Start()
        {
            initPosition = transform.localPosition;
        }

        private void OnEnable()
        {
            initPosition = transform.localPosition;
            // Sets a downward speed of 100 units per second before detaching, so the drop starts
            // from wherever the holder placed it.
            rb.velocity = Vector3.down * 100;
            transform.parent = null;
        }

        private void OnCollisionEnter(Collision collision)
        {
            if (collision.gameObject.CompareTag("animal"))
            {
                GameManager.Instance.AddMoney(poopReward);

                // Both the scene name and the "(Clone)" name that Instantiate gives are matched,
                // so placed and spawned targets count alike.
                if (collision.gameObject.name == "Wolf" || collision.gameObject.name == "Wolf(Clone)")
                {
                    Mission.Progress(TaskType.PoopHuman, 1);
                }

                if (collision.gameObject.name == "Bear" || collision.gameObject.name == "Bear(Clone)")
                {
                    Mission.Progress(TaskType.PoopDog, 1);
                }
            }
            // The mark is placed at the first contact point and parented to the hit object so it
            // moves with it.
            GameObject newGo = Instantiate(shit, collision.contacts[0].point, Quaternion.EulerAngles(0,0,0));
            newGo.transform.parent = collision.gameObject.transform;
            transform.parent = GameObject.Find("Player").transform;
            transform.localPosition = new Vector3(0, 0, -0.029f);
            // Scale and velocity are reset so each enable starts from the same resting state under
            // the player.
            transform.localScale = new Vector3(1, 1, 1);
            rb.velocity = Vector3.zero;
            gameObject.SetActive(false);
        }
    }
}
