/*
 * Holds boss spawn points for the scene, reached through a lazily found and cached Instance.
 */
using UnityEngine;

[ExecuteInEditMode]
public class GamePointsManager : MonoBehaviour
{
  static GamePointsManager instance;

  public Transform[] bossSpawns;

  public static GamePointsManager Instance {
     get {
       if ( instance == null ) instance = FindObjectOfType<GamePointsManager>();
       return instance;
     }
  }
}
