// Scene 1 "Game", built in code the way the Unity scene holds it: the screen and the managers.
using System.Collections.Generic;
using Deadline;
using Deadline.Shop;
using LANRIDOR;
using UnityEngine;
using UnityEngine.UI;
using static Play.Build;

namespace Play
{
    static partial class GameScene
    {
        static GameObject canvas, hud, prefabs, pause, shop, win, lose;
        static AudioSource[] sounds;
        static GameManager gm;
        static UIController ui;
        static Camera mainCamera;

        public static void Build()
        {
            RenderSettings.skybox = new Material("Skybox");
            prefabs = Go("Prefabs", active: false);
            var camera = Go("MainCamera", tag: "MainCamera");
            mainCamera = camera.AddComponent<Camera>();
            var listener = camera.AddComponent<AudioListener>();
            sounds = System.Array.ConvertAll(new[] { "soundPlayerAttack", "soundPlayerDamage", "griffin_fly_liftup", "griffin_fly_2", "Eagle_super_attack" }, s => Sound(s));
            var music = Sound("Music");

            var managers = Go("GameManager");
            gm = managers.AddComponent<GameManager>();
            ui = managers.AddComponent<UIController>();
            gm.cameraMain = mainCamera;
            gm.cameraAudioListener = listener;
            gm.soundEffects = Sound("SoundEffects");
            gm.music = music;
            Screen(managers);

            var player = BuildPlayer();
            var follow = camera.AddComponent<SmoothFollow>();
            follow.target = player.transform;
            Set(follow, "positionDamping", 5f);
            Set(follow, "rotationDamping", 5f);
            Managers(player);
            World(player);
        }

        static void Screen(GameObject managers)
        {
            canvas = Ui("Canvas", null);
            hud = Ui("HUD", canvas);
            ui.moneyText = Label("MoneyText", hud, "0");
            Label("ScoreCounter", hud).gameObject.AddComponent<CounterUpdater>().counterType = CounterType.Score;
            gm.infoText = Label("InfoText", hud);
            ui.damageFader = Img("DamageFader", canvas);
            ui.damageFader.color = new Color(1, 1, 1, 0);
            ui.fader = Img("Fader", canvas, active: false);
            ui.fader.color = new Color(0, 0, 0, 0);
            ui.progressBar = Bar("ProgressBar", canvas, false);
            ui.progressBarIcon = Img("ProgressBarIcon", ui.progressBar.gameObject);
            gm.ChildBar = Bar("ChildBar", hud, false);
            Btn("btnPause", hud).Call(gm, "ButtonPause", true);
            Btn("btnShop", hud).Call(gm, "ButtonShop", true);

            gm.rootTut = Ui("Tutorial", canvas, false);
            Label("TutorialText", gm.rootTut, "Hold forward to run, press the wings to fly");
            Btn("btnTutClose", gm.rootTut).Call(gm, "TutClose").Call(gm.rootTut, "SetActive", false)
                .Call(gm, "ShowInfo", "Find food and build a nest");

            pause = Ui("PausePanel", canvas, false);
            Btn("btnResume", pause).Call(gm, "ButtonPause", false);
            Btn("btnRestart", pause).Call(gm, "ButtonRestart");
            Btn("btnMainMenu", pause).Call(gm, "ButtonMainMenu");
            Btn("btnFinishLevel", pause).Call(gm, "Win");
            Btn("btnNextScene", pause).Call(gm, "ButtonPause", false).Call(managers.AddComponent<SceneSwaper>(), "NextScene");
            var settings = managers.AddComponent<SettingsManager>();
            settings.soundSlider = Ui("SoundSlider", pause).AddComponent<Slider>();
            settings.musicSlider = Ui("MusicSlider", pause).AddComponent<Slider>();
            settings.music = gm.music;
            settings.soundEffects = sounds;

            shop = Ui("ShopPanel", canvas);
            Btn("btnShopClose", shop).Call(gm, "ButtonShop", false);

            win = Ui("WinPanel", canvas, false);
            gm.starsEnabled = new GameObject[3];
            gm.starsDisabled = new GameObject[3];
            for (int i = 0; i < 3; i++)
            {
                gm.starsEnabled[i] = Img("Star" + (i + 1), win, "star").gameObject;
                gm.starsDisabled[i] = Img("NoStar" + (i + 1), win, "starLocked").gameObject;
            }
            lose = Ui("LosePanel", canvas, false);
            Btn("btnResurrect", lose).Call(gm, "Resurrect");
            var map = Ui("MapPanel", canvas, false);
            Btn("btnMapClose", map).Call(gm, "ButtonMap", false);
            gm.mapMarksContainer = Ui("MapMarks", map).transform;
            gm.noMoneyPanel = Ui("NoMoneyPanel", canvas, false);
            Label("NoMoneyText", gm.noMoneyPanel, "Not enough money");
            Btn("btnNoMoneyClose", gm.noMoneyPanel).Call(gm.noMoneyPanel, "SetActive", false);
            gm.loadingPanel = Label("LoadingPanel", canvas, "Loading...", false).gameObject;

            gm.panels = new[] {
                Panel(GameManager.GameState.Game, hud), Panel(GameManager.GameState.Pause, pause),
                Panel(GameManager.GameState.Shop, shop), Panel(GameManager.GameState.Win, win),
                Panel(GameManager.GameState.Lose, lose), Panel(GameManager.GameState.Map, map) };
        }

        static GameManager.Panel Panel(GameManager.GameState state, GameObject go)
        {
            return new GameManager.Panel { state = state, gameObjects = new[] { go } };
        }

        static void Managers(GameObject player)
        {
            var managers = gm.gameObject;
            var mm = managers.AddComponent<MissionManager>();
            mm.missionName = Label("MissionText", hud);
            mm.anountKilledText = Label("MissionProgressText", hud);
            mm.pauseMissionName = Label("PauseMissionText", pause);
            mm.arrow = Go("MissionArrow", player, false);
            mm.availableTasks = new[] { TaskType.KillABird, TaskType.Eat, TaskType.flyFromEale, TaskType.PoopHuman,
                TaskType.PoopDog, TaskType.BuildNest, TaskType.FeedChild };
            var mission = Go("Mission").AddComponent<Mission>();
            mission.tasks = new List<Task> {
                Task(TaskType.KillABird, "Kill a bird"), Task(TaskType.PoopHuman, "Poop on a human"),
                Task(TaskType.Eat, "Eat at three feeders"), Task(TaskType.BuildNest, "Build a nest"),
                Task(TaskType.FeedChild, "Feed Child"), Task(TaskType.flyFromEale, "Escape from an eagle"),
                Task(TaskType.PoopDog, "Poop on a dog") };
            mm.currentMission = mission;
            Btn("btnResetMissions", pause).Call(mm, "Reset");

            var ads = Go("AdsControl").AddComponent<AdsControl>();
            Btn("btnMap", hud).Call(gm, "ButtonMap", true).Call(ads, "CountMaps");
            Btn("btnLoseRestart", lose).Call(gm, "ButtonRestart").Call(ads, "CountWinLose");
            Btn("btnLoseMainMenu", lose).Call(gm, "ButtonMainMenu").Call(ads, "ShowDelayedAds", 1f);
            Btn("btnNextLevel", win).Call(gm, "ButtonNextLevel").Call(ads, "CountWinLose");
            Btn("btnWinMainMenu", win).Call(gm, "ButtonMainMenu");

            Go("DayNight").AddComponent<DayNightController>();
            var bots = Go("BotManager").AddComponent<BotManager>();
            bots.wayPointsInAir = new Transform[3];
            for (int i = 0; i < 3; i++)
            {
                var wp = Go("WayPoint" + (i + 1)).At(40 * i - 40, 30, 60);
                wp.AddComponent<WP>().next_wps = new List<Transform>();
                bots.wayPointsInAir[i] = wp.transform;
            }
            var points = Go("GamePoints").AddComponent<GamePointsManager>();
            points.bossSpawns = new Transform[5];
            for (int i = 0; i < 5; i++) points.bossSpawns[i] = Go("BossSpawn" + (i + 1)).At(100 + 20 * i, 0, 100).transform;
            var gp = Go("GamePrefabs").AddComponent<GamePrefabs>();
            gp.bosses = new[] { Creature("BossEagle", prefabs, 0, 0, 0, 200, aggressive: true, boss: true) };

            Shops(player);
        }

        static Task Task(TaskType type, string name)
        {
            var task = new Task(type, 1);
            task.name = name;
            return task;
        }

        static void Shops(GameObject player)
        {
            var controller = shop.AddComponent<ShopController>();
            controller.activeTabSprite = Sprite("tabActive");
            controller.inactiveTabSprite = Sprite("tabInactive");
            var abilitiesTab = Ui("AbilitiesTab", shop);
            var skinsTab = Ui("SkinsTab", shop, false);
            controller.tabs = new[] {
                new ShopController.Tab { panel = abilitiesTab, button = Btn("btnTabAbilities", shop).Call(controller, "SelectTab", 0).GetComponent<Image>() },
                new ShopController.Tab { panel = skinsTab, button = Btn("btnTabSkins", shop).Call(controller, "SelectTab", 1).GetComponent<Image>() } };

            var abilities = abilitiesTab.AddComponent<AbilitiesShop>();
            var rows = new List<UpgradableAbility>();
            foreach (var ability in new Ability[] { player.GetComponentInChildren<Health>(true),
                player.GetComponentInChildren<AttackAbility>(true), player.GetComponentInChildren<Endurance>(true) })
            {
                string name = ability.GetType().Name;
                var row = Ui("Upgrade" + name, abilitiesTab);
                var ua = row.AddComponent<UpgradableAbility>();
                ua.ability = ability;
                ua.levelsPrices = new[] { 100, 200, 300, 400 };
                ua.levelsMax = new[] { 4, 4, 4 };
                ua.levelsStart = new[] { 0, 1, 0 };
                ua.priceText = Label("Price" + name, row);
                ua.buyButton = Btn("btnUpgrade" + name, row).Call(abilities, "Upgrade", rows.Count).gameObject;
                var pips = Ui("Bar" + name, row);
                ua.bar = pips.AddComponent<Bar>();
                ua.bar.total = 4;
                ua.bar.childsBgs = new GameObject[4];
                for (int i = 0; i < 4; i++) ua.bar.childsBgs[i] = Img("Pip" + (i + 1), pips, "pip").gameObject;
                rows.Add(ua);
            }
            abilities.upgradableAbilities = rows.ToArray();
            abilities.buyableAbilities = new[] { new BuyableAbility {
                ability = player.GetComponentInChildren<MakeChildAbility>(true), container = Ui("BuyMakeChild", abilitiesTab), price = 1000,
                priceText = Label("PriceMakeChild", abilitiesTab, "1000") } };

            var skins = Ui("SkinsShop", skinsTab).AddComponent<SkinsShop>();
            skins.customize = player.GetComponentInChildren<CustomizeAbillity>(true);
            skins.skins = new[] { Skin("Brown", "The wild eagle"), Skin("Golden", "Shines in the sun"), Skin("White", "King of the sky") };
            skins.pushSelectedSkinImages = new[] { Img("SelectedSkinImage", skinsTab) };
            var item = Btn("SkinItem", skins.gameObject);
            var t = item.gameObject.AddComponent<Deadline.Shop.SkinShopItem>();
            item.Call(t, "Select");
            t.priceText = Label("SkinPrice", item.gameObject);
            t.stateText = Label("SkinState", item.gameObject);
            t.skinName = Label("SkinName", item.gameObject);
            t.descriptionText = Label("SkinDescription", item.gameObject);
            t.skinImage = Img("SkinImage", item.gameObject);
            t.selectedOutline = item.gameObject.AddComponent<Outline>();
            t.shop = skins;
            skins.templateSkin = t;
        }

        static SkinsShop.Skin Skin(string name, string description)
        {
            return new SkinsShop.Skin { name = name, description = description, sprite = Sprite("skin" + name) };
        }
    }
}
