/*
 * Ties a flying animal's flight to contact. Entering any trigger lands it and lifts the grab
 * deactivator, and leaving flies again once no tracked object remains. Touching "water" calls
 * GameManager Lose. Staying on layer 31 for over catSummonTime seconds spawns one cat, and Update
 * destroys it after it goes inactive so another can spawn.
 */
using UnityEngine;
using LANRIDOR;
using System.Collections.Generic;


public class Lander:PassiveAbility
{	
	private float stayTime;
	private const float catSummonTime = 15f;
	public GameObject cat;
	FlyAbility flyAbility;
	
	public Transform[] points;
	
	GameObject activeCat;
	
	GrabAbility grab;
	
	public List<GameObject> collided;

	protected override void Start ()
	{
		base.Start ();
		flyAbility = GetAbility<FlyAbility>();
		grab = GetAbility<GrabAbility>();
	}

	private void OnTriggerEnter(Collider other)
	{
		if(grab)
		{
			grab.RemoveDeactivator(this);
		}
		if(flyAbility)
		{
			flyAbility.Land();
		}

		if (other.CompareTag("water"))
		{
            GameManager.Instance.Lose();
        }

    }
	
	private void Update()
	{
		if(activeCat && !activeCat.activeInHierarchy)
		{
			Destroy(activeCat);
			activeCat = null;
		}
	}

	private void SpawnCat()
	{
		if(activeCat == null)
		{
			// Random.Range with ints 0 and 4 returns 0 to 3, so only the first four points are
			// used.
			activeCat = Instantiate(cat, points[Random.Range(0,4)].position, Quaternion.identity);
		}
	}

	private void OnTriggerExit(Collider other)
	{
		if (other.gameObject.layer == 31)
		{
			// Leaving layer 31 restarts the 15-second count.
			stayTime = 0;
		}

		for(int i=0; i<collided.Count; ++i)
		{
			if(other.gameObject == collided[i])
			{
				collided.RemoveAt(i);
			}
		}

		if (collided.Count == 0)
		{
			flyAbility.Fly();
		}
	}
	
	private void OnTriggerStay(Collider other)
	{
		if (other.gameObject.layer == 31)
		{
			stayTime += Time.deltaTime;
			if(stayTime > catSummonTime)
			{
				SpawnCat();
			}
		}
		foreach (var t in collided)
		{
		    if (other.gameObject == t)
		    {
		        return;
		    }
		}

		// Each object is added only once, since the loop above returns on a match.
		collided.Add(other.gameObject);
	}
}
