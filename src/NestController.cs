/*
 * Keeps a set of nests of which only one is in use at a time: DisableOthers hides every nest but
 * the given one, and EnableAll shows them all again.
 */
using UnityEngine;

public class NestController : MonoBehaviour {
    public GameObject[] nests;


    public void DisableOthers(GameObject _nest)
    {
        foreach (var item in nests)
        {
            if(item != _nest)
            {
                item.SetActive(false);
            }
        }
    }

    public void EnableAll()
    {
        foreach (var item in nests)
        {
            item.SetActive(true);
        }
    }

}
