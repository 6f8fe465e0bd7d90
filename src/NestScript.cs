/*
 * Runs a buildable nest. Each stick delivered through Build raises the branch count and swaps in a
 * larger nest model, and the tenth stick starts a hatching phase with chicks, a female and the
 * shared food bar. During hatching, Update drains foodTimer from 600 seconds, while Feed adds 300
 * seconds up to that cap and counts down feedCount. When feedCount reaches zero, Hatch spawns
 * three adult pigeons and restores this nest and its siblings; if the food runs out instead, the
 * chicks are dropped and the counts reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


	public class NestScript : MonoBehaviour
	{	
	    public int maxBranches = 10;
		public int branches;
		public GameObject[] nestsLeveled;
		public GameObject chickens;
        public GameObject hatchingChichens;
		/// <summary>
		/// timeToHatch is both the starting food time and its cap, in seconds of scaled time, since
		/// Update subtracts Time.deltaTime.
		/// </summary>
		const float timeToHatch = 600;
		public NestController myControl;
		public GameObject Female;
		const float timeAdd = 300;

		GameObject nest;

		public StatBar bar;
		public bool isHatching;
		public GameObject adultPigeon;
		public float foodTimer = 600;
		public int feedCount = 5;

		public GameObject birthPart;
		public GameObject Cylind;

        public GameObject arrow;

        private void Awake()
        {
            // The bar and info text come from GameManager, so every nest drives the same UI
            // objects.
            bar = LANRIDOR.GameManager.Instance.ChildBar;
            txt = LANRIDOR.GameManager.Instance.infoText;
        }
        // Use this for initialization
        void Start()
		{
            // The arrow belongs to the player's GrabAbility and is fetched in Start rather than
            // set per nest.
            arrow = Player.Instance.GetAbility<GrabAbility>().arrow;
        }

        public Text txt;
        public GameObject NestText;

        void OnTriggerEnter(Collider other)
        {
            // Only the player's collider changes the shared info text, and leaving the trigger
            // clears and hides it.
            if (other.CompareTag("Player"))
            {
                txt.text = "Bring a stick";
                txt.gameObject.SetActive(true);
            }
        }

        void OnTriggerExit(Collider other)
        {
            if (other.CompareTag("Player"))
            {
                txt.text = string.Empty;
                txt.gameObject.SetActive(false);
            }
        }
        public void Build()
		{
            // Sticks beyond maxBranches are ignored, so a finished nest stays at level 10 until
            // Hatch or an empty food timer sets branches back to zero.
            if (branches < maxBranches)
            {
                isHatching = false;
                branches++;
                // The previous level's model is destroyed before the next is spawned, so this
                // object holds one nest model at a time.
                Destroy(nest);//destroy gameObject
                NestText.SetActive(false);
                // Building here hides the other nests through the controller until Hatch shows
                // them again.
                myControl.DisableOthers(gameObject);
                // Branch counts map to models in pairs: 1 uses nestsLeveled[0], 2–3 use [1], 4–5
                // use [2], 6–7 use [3], 8–9 use [4] and 10 uses [5], so the array needs six
                // entries.
                switch (branches)
                {
                    case 1:
                        nest = Instantiate(nestsLeveled[0]);
                        nest.transform.parent = this.transform;
                        nest.transform.localPosition = Vector3.zero;
                        nest.name = "Nest";
                        break;
                    case 2:
                    case 3:
                        nest = Instantiate(nestsLeveled[1]);
                        nest.transform.parent = this.transform;
                        nest.transform.localPosition = Vector3.zero;
                        nest.name = "Nest";
                        break;
                    case 4:
                    case 5:
                        nest = Instantiate(nestsLeveled[2]);
                        nest.transform.parent = this.transform;
                        nest.transform.localPosition = Vector3.zero;
                        nest.name = "Nest";
                        break;
                    case 6:
                    case 7:
                        nest = Instantiate(nestsLeveled[3]);
                        nest.transform.parent = this.transform;
                        nest.transform.localPosition = Vector3.zero;
                        break;
                    case 8:
                    case 9:
                        nest = Instantiate(nestsLeveled[4]);
                        nest.transform.parent = this.transform;
                        nest.transform.localPosition = Vector3.zero;
                        nest.name = "Nest";
                        break;

                    case 10:

                        nest = Instantiate(nestsLeveled[5]);
                        nest.transform.parent = this.transform;
                        nest.transform.localPosition = Vector3.zero;
                        // The tenth stick spawns the chicks and starts the food timer at its
                        // 600-second cap.
                        hatchingChichens = Instantiate(chickens);
                        nest.name = "Nest";
                        hatchingChichens.transform.parent = this.transform;
                        hatchingChichens.transform.localPosition = Vector3.zero;
                        isHatching = true;
                        foodTimer = timeToHatch;
                        bar.gameObject.SetActive(true);
                        // FillRaw snaps the bar to full at once instead of letting StatBar's
                        // Update ease it from its last width.
                        bar.FillRaw(1);
                        Female.SetActive(true);
                        Mission.Progress(TaskType.BuildNest, 1);
                        arrow.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
		}

		public void Feed() 
		{
			// Example: with feedCount at 5, the fifth call brings it to 0 and hatches; the 300
			// seconds are still added afterwards, capped at 600.
			feedCount--;
			if (feedCount <= 0) 
			{
				Hatch ();
			}
			// For example, foodTimer at 450 becomes 750 and is clipped to 600, so feeding never
			// extends the timer past its starting length.
			foodTimer += timeAdd;
			if (foodTimer > timeToHatch)
				foodTimer = timeToHatch;
		}
		void Hatch() 
		{
			StartCoroutine (BirthParticlesCoroutine ());
			// Each pigeon is parented only to place it at the nest's origin, then unparented so it
			// keeps that world position on its own.
			for (int i = 0; i < 3; i++) 
			{
				GameObject t = Instantiate (adultPigeon, Vector3.zero, Quaternion.identity);
				t.transform.parent = this.transform;
				t.transform.localPosition = Vector3.zero;
				t.transform.parent = null;
			}
			Female.SetActive (false);
            arrow.SetActive(false);
            Destroy (hatchingChichens);
            Mission.Progress(TaskType.FeedChild, 1);
            // Clearing the references and counts afterwards lets the next Build start from an empty nest.
            Destroy (nest);//destroy gameObject
			bar.gameObject.SetActive (false);
			// Shows again the nests hidden by DisableOthers in Build.
			myControl.EnableAll ();
			hatchingChichens = null;
			nest = null;
			branches = 0;
			feedCount = 5;
		}

		IEnumerator BirthParticlesCoroutine()
		{
			// The birth particles stay on for three seconds of scaled time.
			birthPart.SetActive (true);
			yield return new WaitForSeconds (3f);
			birthPart.SetActive (false);
		}

		void Update()
		{
			if (isHatching) 
			{
				foodTimer -= Time.deltaTime;
				// The bar shows the remaining share of 600 seconds; for example, 150 seconds left
				// gives 0.25, the level where StatBar starts its warning blink.
				bar.FillAmount = foodTimer / (timeToHatch);

                // When time runs out the chicks are removed and hatching ends, so the nest can be
                // built again from the first stick.
                if (foodTimer <= 0)
                {
                    bar.gameObject.SetActive(false);
                    Destroy(hatchingChichens);
                    isHatching = false;
                    branches = 0;
                    feedCount = 5;
                }


            }
        }
	}
