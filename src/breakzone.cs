/*
 * Marks a collider carrying a Car as inside a brake zone on entering this trigger and clears the
 * flag when it leaves.
 */
using UnityEngine;

public class breakzone : MonoBehaviour
{
    void OnTriggerEnter(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            coll.GetComponent<Car>().inBrakeZone = true;
        }
    }
    void OnTriggerExit(Collider coll)
    {
        if (coll.GetComponent<Car>())
        {
            coll.GetComponent<Car>().inBrakeZone = false;
        }
    }
}
