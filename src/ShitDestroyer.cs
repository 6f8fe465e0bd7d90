/*
 * Destroys its object after half a second of scaled time.
 */
using UnityEngine;

public class ShitDestroyer : MonoBehaviour {
    float t;
    const float lifeTime = 0.5f;

	void Update () {
        if (t >= lifeTime )
        {
            Destroy(gameObject);
        }
        else
        {
            t += Time.deltaTime;
        }
    }
}
