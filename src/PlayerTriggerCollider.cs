/*
 * Tracks each object inside this trigger and passes it to a list of abilities: entering calls
 * CheckItem, leaving calls UncheckItem, and objects tagged food are offered again each frame. The
 * same list answers IsOutOfWater. Touching water destroys this collider's parent unless that
 * parent is the player, and for the player a Border trigger pushes it back.
 */
using System.Collections.Generic;
using UnityEngine;

public class PlayerTriggerCollider : MonoBehaviour
{
    public List<GameObject> collidedObjects;
    public List<Ability> itemCheckers;
    public bool isPlayer;

	// Update is called once per frame
	void Update ()
    {
	    for (int i = 0; i < collidedObjects.Count; i++)
	    {
	        // Destroyed objects compare equal to null in Unity and are removed here instead of
	        // being passed to the abilities.
	        if (collidedObjects[i] == null)
	        {
	            collidedObjects.Remove(collidedObjects[i]);
	        }
	        else if (collidedObjects[i].tag == "food")
	        {
	            // Food is passed to CheckItem on every frame it stays inside, not only on entry.
	            foreach (Ability item in itemCheckers)
	            {
                    item.CheckItem(collidedObjects[i]);
	            }
	        }
	    }
	}

    void OnTriggerEnter(Collider col)
    {
        collidedObjects.Add(col.gameObject);

        for (int i = 0; i < itemCheckers.Count; i++)
        {
            itemCheckers[i].CheckItem(col.gameObject);
        }

        // This object must have a parent, since the parent is both compared with the player and
        // destroyed.
        if (col.gameObject.CompareTag("water") && gameObject.transform.parent.gameObject != Player.Instance.gameObject)
        {
            Destroy(gameObject.transform.parent.gameObject);
        }

        if (isPlayer && col.CompareTag("Border"))
        {
            // Steps the player back one unit along its forward direction.
            Player.Instance.gameObject.transform.position = Player.Instance.gameObject.transform.position - Player.Instance.transform.forward;
        }
    }

    /// <summary>
    /// True while no current contact is tagged water.
    /// </summary>
    public bool IsOutOfWater()
    {
        for (int i = 0; i < collidedObjects.Count; i++)
        {
            if (collidedObjects[i] != null && collidedObjects[i].CompareTag("water"))
                return false;
        }
        return true;
    }

    public void OnTriggerExit(Collider col)
    {
        collidedObjects.Remove(col.gameObject);

        for (int i = 0; i < itemCheckers.Count; i++)
        {
            itemCheckers[i].UncheckItem(col.gameObject);
        }
    }
}
