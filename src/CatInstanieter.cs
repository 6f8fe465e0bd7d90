/*
 * Spawns the cat prefab here, unrotated, whenever something enters this trigger.
 */
using UnityEngine;

public class CatInstanieter : MonoBehaviour {

    public GameObject cat;
    
    void OnTriggerEnter () {
        Instantiate(cat, transform.position, Quaternion.identity);
    }
}
