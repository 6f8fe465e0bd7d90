/*
 * Turns this object each frame to face the player.
 */
using UnityEngine;

public class TextLooker : MonoBehaviour
{
    void Update()
    {
        transform.LookAt(Player.Instance.transform);
    }
}
