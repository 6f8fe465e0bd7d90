/*
 * Loads the next scene by build index and wraps to scene 0 after the last one.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwaper : MonoBehaviour
{
    int curScene;
    void Awake()
    {
        curScene = SceneManager.GetActiveScene().buildIndex;
    }

    public void NextScene()
    {

        // For example, with four scenes in build settings, index 3 is the last, so from 3 it loads
        // 0.
        if (curScene + 1 <= SceneManager.sceneCountInBuildSettings - 1)
        {
            SceneManager.LoadScene(curScene + 1);
        }
        else
        {
           SceneManager.LoadScene(0);
        }
    }
}
