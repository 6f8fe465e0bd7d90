// Plain stand-in of the Unity engine: Application, SceneManager and Scene (loads requested here happen at the end of the frame).
using System;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Application
    {
        public static string streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
        /// <summary>
        /// Always true here; Unity gives false in the editor outside play mode.
        /// </summary>
        public static bool isPlaying => true;
        public static int loadedLevel => Engine.scene.buildIndex;
        public static void LoadLevel(int index) => Engine.RequestLoad(index);
        public static void LoadLevel(string name) => SceneManager.LoadScene(name);
        /// <summary>
        /// Only prints the URL; Unity opens it in the system browser.
        /// </summary>
        public static void OpenURL(string url) => Engine.Print("open url: " + url);
        public static void Quit() { Engine.Print("quit"); Engine.Quit = true; PlayerPrefs.Save(); }
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        internal Scene(int buildIndex, string name) { this.buildIndex = buildIndex; this.name = name; }
        public int buildIndex { get; }
        public string name { get; }
    }

    public static class SceneManager
    {
        public static int sceneCountInBuildSettings => Engine.SceneCount;
        public static Scene GetActiveScene() => Engine.scene;
        public static void LoadScene(int sceneBuildIndex) => Engine.RequestLoad(sceneBuildIndex);
        public static void LoadScene(string sceneName)
        {
            int i = Engine.SceneIndex(sceneName);
            if (i >= 0) Engine.RequestLoad(i);
            else Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings");
        }
    }
}
