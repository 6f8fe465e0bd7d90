/*
 * Each frame, turns this object to face the active nest place nearest to the player.
 */
using UnityEngine;

public class Looker : MonoBehaviour
{
    public Transform[] nestPlaces;

    private GameObject[] nestPlaceObjects;
    // Use this for initialization
    void Start()
    {
        // Nest places are found by tag only once, so objects tagged later are not tracked.
        // Destroyed ones are skipped in Update.
        nestPlaceObjects = GameObject.FindGameObjectsWithTag("nestPlace");
        nestPlaces = new Transform[nestPlaceObjects.Length];

        for (int i = 0; i < nestPlaceObjects.Length; i++)
        {
            nestPlaces[i] = nestPlaceObjects[i].transform;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // The large starting distance lets the first active nest place win, and nearer ones then
        // replace it.
        float d = 1e12f;
        foreach (GameObject nestPlace in nestPlaceObjects)
        {
            if (nestPlace != null && nestPlace.activeInHierarchy)
            {
                Vector3 v = Player.Instance.transform.position - nestPlace.transform.position;
                if (v.magnitude < d)
                {
                    d = (Player.Instance.transform.position - nestPlace.transform.position).magnitude;
                    transform.LookAt(nestPlace.transform);
                }
            }
        }
    }
}
