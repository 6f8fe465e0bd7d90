/*
 * Holds lists of following and preceding transforms and, as gizmos, draws a green line to each
 * non-null following one.
 */
using UnityEngine;
using System.Collections.Generic;
 
public class WP : MonoBehaviour {
    public List<Transform> next_wps;
    public Transform[] prev_wps;
 
    void OnDrawGizmos()
    {
        foreach (Transform nextwp in next_wps)
        {
            if(nextwp != null)
            {
                Gizmos.color = Color.green;
                // Both endpoints are lifted 5 units on y.
                Gizmos.DrawLine(new Vector3(transform.position.x, transform.position.y+5, transform.position.z), new Vector3(nextwp.position.x, nextwp.position.y+5, nextwp.position.z));
            }
        }
    }
 
}
