// Scene 0 "Menu", built in code the way the Unity scene holds it.
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using static Play.Build;

namespace Play
{
    static class MenuScene
    {
        public const int Levels = 10;

        public static void Build()
        {
            var camera = Go("MainCamera", tag: "MainCamera");
            camera.AddComponent<Camera>();
            var listener = camera.AddComponent<AudioListener>();
            var canvas = Ui("Canvas", null).At(Screen.width / 2, Screen.height / 2, 0); // a screen-space canvas sits at the screen centre

            var top = Ui("PanelTop", canvas);
            var main = Ui("PanelMain", canvas);
            main.transform.localPosition = new Vector3(0, -60, 0);
            canvas.AddComponent<MainMenuView>().showTopPanel = false;

            var mm = Go("MenuManager").AddComponent<MenuManager>();
            mm.LevelMax = Levels;
            mm.cameraMain = camera.GetComponent<Camera>();
            mm.cameraAudioListener = listener;
            mm.soundEffects = Sound("SoundEffects");
            mm.music = Sound("Music");

            Label("Title", top, "Bird");
            foreach (var counter in new[] { CounterType.Score, CounterType.Crystals, CounterType.Xp })
                Label(counter + "Counter", main).gameObject.AddComponent<CounterUpdater>().counterType = counter;

            // Main popup
            mm.popupMainMenu = Ui("PopupMainMenu", main);
            var levels = mm.popupLevels = Ui("PopupLevels", main, false);
            var options = mm.popupOptions = Ui("PopupOptions", main, false);
            mm.textLoading = Label("TextLoading", main, "Loading...", false).gameObject;
            mm.textLoadingLevel = Label("TextLoadingLevel", main, "Loading level...", false).gameObject;
            Btn("btnStart", mm.popupMainMenu).Call(mm, "btnStart").Call(mm, "LoadLevelButtons");
            Btn("btnMissions", mm.popupMainMenu).Call(mm, "MissionsMode");
            Btn("btnFree", mm.popupMainMenu).Call(mm, "FreeMode");
            Btn("btnOptions", mm.popupMainMenu).Call(options, "SetActive", true).Call(mm.popupMainMenu, "SetActive", false);
            Btn("btnQuit", mm.popupMainMenu).Call(mm, "btnQuit");
            Btn("btnSite", mm.popupMainMenu).Call(mm, "OpenGameURL", "https://example.org/bird-game");

            // Level list: btnLevel1 is the template the MenuManager clones for levels 2..LevelMax.
            mm.panelLevels = levels;
            var panel = Ui("PanelLevel", levels);
            mm.panelLevel = panel.AddComponent<GridLayoutGroup>();
            mm.panelLevelSwipe = panel.AddComponent<SwipePanelLevel>();
            mm.panelLevelSwipe.speed = 10;
            Hold(panel, mm.panelLevelSwipe, "SetActiveSwipe", "SetActiveSwipe", true, false);
            mm.levelButton = LevelButtonTemplate(panel);
            Btn("btnLevelsBack", levels).Call(levels, "SetActive", false).Call(mm.popupMainMenu, "SetActive", true);

            // Options: sound on / off, the sound slider and the control types.
            mm.imageSoundButton = Btn("btnSoundOnOff", options).Call(mm, "btnSoundOnOff").GetComponent<Image>();
            mm.soundEnabled = Sprite("soundEnabled");
            mm.soundDisabled = Sprite("soundDisabled");
            mm.soundSlider = Ui("SoundSlider", options).AddComponent<Slider>();
            mm.soundSlider.value = 1;
            Hold(mm.soundSlider.gameObject, mm, null, "SaveSoundValue");
            mm.controlTypeImage = new Image[3];
            for (int i = 0; i < 3; i++)
                mm.controlTypeImage[i] = Btn("btnControlType" + i, options).Call(mm, "SetControlType", i).GetComponent<Image>();
            Btn("btnOptionsBack", options).Call(options, "SetActive", false).Call(mm.popupMainMenu, "SetActive", true);

            // Daily reward: seven day images, today's shown big.
            var daily = Ui("DailyReward", main);
            var reward = daily.AddComponent<DailyReward>();
            reward.dayImages = new Image[7];
            for (int i = 0; i < 7; i++) reward.dayImages[i] = Img("Day" + (i + 1), daily, "day" + (i + 1));
            reward.todayImage = Img("TodayImage", daily);

            // A scrolled strip of twelve items with arrows.
            var scroll = Ui("ItemsScroll", main).AddComponent<ScrollRect>();
            scroll.content = Ui("Content", scroll.gameObject).GetComponent<RectTransform>();
            var items = Ui("Items", scroll.content.gameObject);
            for (int i = 1; i <= 12; i++) Img("Item" + i, items);
            var helper = scroll.gameObject.AddComponent<ScrollViewHelper>();
            Btn("btnScrollRight", main).Call(helper, "ScrollRight");
            Btn("btnScrollLeft", main).Call(helper, "ScrollLeft");

            Go("Swipe").AddComponent<SimpleSwipe>();
        }

        static GameObject LevelButtonTemplate(GameObject panel)
        {
            var button = Btn("btnLevel1", panel);
            var lb = button.gameObject.AddComponent<LevelButton>();
            button.Call(lb, "LoadLevel");
            lb.levelNumber = 1;
            lb.textLevelNumber = Label("Number", button.gameObject, "1");
            lb.spriteButtonOpened = Sprite("levelOpened");
            lb.spriteButtonLocked = Sprite("levelLocked");
            lb.locker = Img("Locker", button.gameObject, "locker");
            lb.needInfo = Ui("NeedInfo", button.gameObject, false);
            lb.buyLevel = Ui("BuyLevel", button.gameObject, false);
            lb.starsBack = Ui("StarsBack", button.gameObject);
            lb.starsOpened = new GameObject[3];
            lb.starsLocked = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                lb.starsOpened[i] = Img("StarOpened" + (i + 1), lb.starsBack, "star").gameObject;
                lb.starsLocked[i] = Img("StarLocked" + (i + 1), lb.starsBack, "starLocked").gameObject;
            }
            lb.needInfoFlags = new bool[Levels];
            lb.buyLevelFlags = new bool[Levels];
            return button.gameObject;
        }
    }
}
