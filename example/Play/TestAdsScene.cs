// Scene 2 "TestAds", the SDK check scene, built in code the way the Unity scene holds it.
using UnityEngine;
using static Play.Build;

namespace Play
{
    static class TestAdsScene
    {
        public static void Build()
        {
            Go("MainCamera", tag: "MainCamera").AddComponent<Camera>();
            var canvas = Ui("Canvas", null);
            var test = Go("TestAds").AddComponent<TestAds>();
            Set(test, "loadingPanel", Label("LoadingPanel", canvas, "Loading...").gameObject);
            Set(test, "charText", Label("CharText", canvas));
            Set(test, "bookId", "balance");
            Btn("btnRestart", canvas).Call(test, "Restart");
            Btn("btnReward", canvas).Call(test, "Reward");
            Btn("btnNextScene", canvas).Call(test.gameObject.AddComponent<SceneSwaper>(), "NextScene");
        }
    }
}
