/*
 * Pins local height to 0.5 every frame, keeping local x and z.
 */
using UnityEngine;

public class EggMark : MonoBehaviour {

	
	void Update () {
        transform.localPosition = new Vector3( transform.localPosition.x, 0.5f, transform.localPosition.z);
    }
}
