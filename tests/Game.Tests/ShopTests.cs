/*
 * Exercises the in-game shop, ad pacing, day and night, scene switching and a few parts built
 * outside a scene. Each test enters the game through Session.Game with the tutorial marked as
 * seen. Shop starts play with a given amount of money and an active skin, then opens the shop, so
 * prices and levels can be traced from the saved scores. Upgrades are checked in PlayerPrefs keys
 * that end in the skin index. Ads are checked through the "ad:" lines the runner prints. The ad
 * tests mix real-time waits in the shop with game-time hits, and they count map openings and wins
 * or losses across scene reloads.
 */
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class ShopTests
    {
        /// <summary>
        /// Saves the money as scores and the skin as activeskin before the game scene loads, then
        /// opens the shop.
        /// </summary>
        static Session Shop(int money, int skin = 0)
        {
            var s = Session.Game(false, ("scores", money), ("activeskin", skin));
            s.Do("click btnShop\nwait 0.1");
            return s;
        }

        [Fact]
        public void UpgradeSpendsAndRefillsAndTabsSwitch()
        {
            using var s = Shop(1000);
            string o = s.Do("click btnUpgradeHealth\nshow");
            Assert.Contains("ad: upgrade", o);
            Assert.Contains("bar BarHealth: 1/4", o);
            Assert.Contains("text PriceHealth: 200", o);
            Assert.Contains("Health 120/120", o);
            // The first health upgrade takes 100 of the 1000, raises max health to 120 and fills
            // one of four bar steps; the next price shown is 200.
            Assert.Equal(900, PlayerPrefs.GetInt("scores"));
            // Levels are saved per skin, here with suffix 0 for the default skin, next to a
            // running count of upgrades.
            Assert.Equal(1, PlayerPrefs.GetInt("Ability_Health_level0"));
            Assert.Equal(1, PlayerPrefs.GetInt("abilitiesUpgradesCount0"));
            Assert.Null(Runner.Find("MakeChild"));
            // Switching to skins hides the abilities tab and swaps the two tab sprites.
            s.Do("click btnTabSkins");
            Assert.Null(Runner.Find("AbilitiesTab"));
            Assert.Equal("tabActive", s.Get<Image>("btnTabSkins").sprite.name);
            Assert.Equal("tabInactive", s.Get<Image>("btnTabAbilities").sprite.name);
        }

        [Fact]
        public void UpgradeNeedsMoneyStopsAtTheLastLevelAndSkinsStartAtTheirOwnLevel()
        {
            using var s = Shop(150, skin: 1);
            var attack = Player.Instance.GetAbility<AttackAbility>();
            // Skin 1 starts at its own levels: attack damage 15, health 120 and attack already at
            // 1 of 4.
            Assert.Equal(15f, attack.damage);
            string o = s.Do("click btnUpgradeAttackAbility\nshow");
            // 150 is short of the attack price, so the no-money message shows and nothing is
            // spent.
            Assert.Contains("Not enough money", o);
            Assert.Contains("Health 120/120", o);
            Assert.Contains("bar BarAttackAbility: 1/4", o);
            Assert.Equal(150, PlayerPrefs.GetInt("scores"));
            PlayerPrefs.SetInt("scores", 5000);
            s.Restart();
            s.Do("click btnFree\nwait 0.1\nclick btnShop\nwait 0.1");
            o = s.Do("click btnUpgradeEndurance\nclick btnUpgradeEndurance\nclick btnUpgradeEndurance\nshow");
            Assert.Contains("bar BarEndurance: 4/4", o);
            Assert.Null(Runner.Find("btnUpgradeEndurance"));
            // With 5000, endurance goes from level 1 to 4 for 200, 300 and 400, leaving 4100. At
            // 4/4 its button is removed, and only the skin 1 key changes.
            Assert.Equal(5000 - 200 - 300 - 400, PlayerPrefs.GetInt("scores"));
            Assert.Equal(4, PlayerPrefs.GetInt("Ability_Endurance_level1"));
            Assert.Equal(0, PlayerPrefs.GetInt("Ability_Endurance_level0"));
        }

        [Fact]
        public void SkinsShopBuysSelectsAndKeepsTheSkin()
        {
            using var s = Shop(500);
            s.Do("click btnTabSkins\nwait 0.1");
            string o = s.Do("click SkinItem(Clone)\nshow");
            // Buying the first extra skin for 300 of the 500 selects it at once: the model wears
            // skinGolden and activeskin becomes 1.
            Assert.Contains("analytics: Skin1 bought", o);
            Assert.Contains("analytics: Skin1", o);
            Assert.Contains("SelectedSkinImage=skinGolden", o);
            Assert.Equal("skinGolden", s.Get<MeshRenderer>("Model").material.name);
            Assert.Equal(200, PlayerPrefs.GetInt("scores"));
            Assert.Equal(1, PlayerPrefs.GetInt("activeskin"));
            // The abilities tab follows the skin chosen in the same visit.
            o = s.Do("click btnTabAbilities\nshow");
            Assert.Contains("bar BarHealth: 1/4", o);
            Assert.Contains("text PriceHealth: 200", o);
            s.Do("click btnUpgradeHealth\nclick btnTabSkins");
            // The 200 health upgrade for skin 1 spends the rest of the money and raises that
            // skin's level to 2.
            Assert.Equal(2, PlayerPrefs.GetInt("Ability_Health_level1"));
            o = s.Do("click SkinItem(Clone)#2\nshow");
            Assert.Contains("Not enough money", o);
            Assert.Contains("text SkinState: Selected", o); // the failed purchase leaves the label on the skin in use
            // The failed buy spends nothing, and the golden skin stays on the model.
            Assert.Equal(0, PlayerPrefs.GetInt("scores"));
            Assert.Equal("skinGolden", s.Get<MeshRenderer>("Model").material.name);
            s.Do("click btnNoMoneyClose\nclick SkinItem");
            // The owned default skin is selected for free: brown material, activeskin 0, and its
            // own health level of 0.
            Assert.Equal("skinBrown", s.Get<MeshRenderer>("Model").material.name);
            Assert.Equal(0, PlayerPrefs.GetInt("activeskin"));
            Assert.Contains("bar BarHealth: 0/4", s.Do("click btnTabAbilities\nshow"));
            s.Do("click btnTabSkins\nclick SkinItem(Clone)");
            // Picking the bought golden skin again costs nothing, and after a restart it is still
            // worn.
            Assert.Equal(0, PlayerPrefs.GetInt("scores"));
            s.Restart();
            s.Do("click btnFree\nwait 0.1");
            Assert.Equal("skinGolden", s.Get<MeshRenderer>("Model").material.name);
        }

        [Fact]
        public void AdsEvery180SecondsUnlessThePlayerWasJustHurt()
        {
            using var s = Session.Game();
            // Real time runs on in the shop, game time (the clock of the last hit) does not.
            Assert.DoesNotContain("missiontrigger1", s.Do("wait 11\nclick btnShop\nwait 168.7"));
            // 11 s plus 168.7 s in the shop is 179.7 s with no ad; 0.3 s more reaches 180 s and
            // the ad shows.
            Assert.Contains("ad: missiontrigger1", s.Do("wait 0.3"));
            s.Do("wait 150\nclick btnShopClose\nwait 25\nenter BearTrigger Player\nwait 0.1\nexit BearTrigger Player");
            // After the ad, 150 + 25 + 0.1 + 7 is past 180 s, yet the bear hit 7 s earlier holds
            // the ad back; 3.5 s later it shows.
            Assert.DoesNotContain("missiontrigger1", s.Do("wait 7"));
            Assert.Contains("ad: missiontrigger1", s.Do("wait 3.5"));
        }

        [Fact]
        public void MapAdOnTheSeventhOpeningInMissionsAndCountsSaved()
        {
            using var s = Session.Game(missions: true);
            for (int i = 1; i <= 6; i++)
                Assert.DoesNotContain("missiontrigger1", s.Do("click btnMap\nclick btnMapClose"));
            // The seventh opening shows one; the eighth does not.
            Assert.Contains("ad: missiontrigger1", s.Do("click btnMap\nclick btnMapClose"));
            Assert.DoesNotContain("missiontrigger1", s.Do("click btnMap\nclick btnMapClose"));
            s.Do("click btnPause\nclick btnFinishLevel\nclick btnNextLevel\nwait 0.1");
            // Finishing the level and going on saves one win or loss in countWinLose.
            Assert.Equal(1, PlayerPrefs.GetInt("countWinLose"));
            s.Do("click btnPause\nclick btnMainMenu\nwait 0.1\nclick btnFree\nwait 0.1");
            s.Do("click btnMap\nclick btnMapClose");
            // The ninth opening, in free play after a scene reload, leaves the saved map count at
            // 8.
            Assert.Equal(8, PlayerPrefs.GetInt("mapOpensCount"));
        }

        [Fact]
        public void DelayedAdComesAfterLeavingTheLostGame()
        {
            using var s = Session.Game();
            s.Do("enter Lander Water\nwait 0.1");
            // After losing in water and leaving for the main menu, no ad shows for 0.9 s; by 1.1 s
            // it has shown.
            Assert.DoesNotContain("missiontrigger1", s.Do("click btnLoseMainMenu\nwait 0.9"));
            Assert.Contains("ad: missiontrigger1", s.Do("wait 0.2"));
        }

        [Fact]
        public void AdsPacingGoesOnWhenTheGameSceneLoadsAgain()
        {
            using var s = Session.Game();
            Assert.Contains("ad: missiontrigger1", s.Do("wait 181"));
            // A restart one second after the 181 s ad shows none.
            Assert.DoesNotContain("missiontrigger1", s.Do("click btnPause\nclick btnRestart\nwait 1"));
            for (int i = 1; i <= 3; i++)
            {
                s.Do("enter Lander Water\nwait 0.1\nclick btnLoseRestart\nwait 0.2");
                // Each lose and restart counts in countWinLose, which wraps at 3: 1, 2, 0.
                Assert.Equal(i % 3, PlayerPrefs.GetInt("countWinLose"));
            }
            s.Do("wait 174\nenter BearTrigger Player\nwait 0.1\nexit BearTrigger Player");
            // The pacing clock kept running through the reloads: 174 s on, a bear hit holds the ad
            // for 9 s, then it shows within 1.5 s more.
            Assert.DoesNotContain("missiontrigger1", s.Do("wait 9"));
            Assert.Contains("ad: missiontrigger1", s.Do("wait 1.5"));
            s.Do("enter Lander Water\nwait 0.1\nclick btnLoseMainMenu");
            // Losing and leaving for the menu again brings the delayed ad about a second later.
            Assert.Contains("ad: missiontrigger1", s.Do("wait 1.1"));
        }

        [Fact]
        public void NightMakesThePlayersAttackStronger()
        {
            using var s = Session.Game();
            s.Do("enter PlayerTrigger Wolf\nclick btnAttack\nwait 0.5");
            // One daytime attack leaves the wolf at 20; skybox exposure above 1 marks day.
            Assert.Equal(20f, s.Get<Health>("WolfHealth").Value);
            Assert.True(RenderSettings.skybox.GetFloat("_Exposure") > 1f);
            s.Do("wait 190");
            // After 190 s the ambient intensity has dropped below 0.8.
            Assert.True(RenderSettings.ambientIntensity < 0.8f);
            s.Do("click btnAttack\nwait 0.5");
            // The same attack at night takes 15 off, from 20 to 5.
            Assert.Equal(5f, s.Get<Health>("WolfHealth").Value);
        }

        [Fact]
        public void NextSceneGoesOnAndWrapsToTheMenu()
        {
            using var s = Session.Game();
            // From the game, the next-scene button loads TestAds at build index 2 with time scale
            // 1.
            Assert.Matches("scene TestAds \\(2\\), time .* s, time scale 1\n", s.Do("click btnPause\nclick btnNextScene\nwait 0.1\nshow"));
            // From there it wraps to Menu at index 0, and a new game still runs at time scale 1.
            Assert.Contains("scene Menu (0)", s.Do("click btnNextScene\nwait 0.1\nshow"));
            Assert.Contains("time scale 1", s.Do("click btnFree\nwait 0.1\nshow"));
        }

        [Fact]
        public void SdkCheckSceneListsTheCharactersOnceBothAnswered()
        {
            using var s = Session.Game();
            string o = s.Do("click btnPause\nclick btnNextScene\nshow");
            // The loading panel shows until both answers arrive; 0.1 s later it is gone and the
            // list is printed.
            Assert.Contains("text LoadingPanel: Loading...", o);
            o = s.Do("wait 0.1\nshow");
            Assert.DoesNotContain("LoadingPanel", o);
            // Each character appears as index - name (number) with its value in red, separated by
            // bars.
            Assert.Contains("0 - Eagle (5) <color=red>100</color> | 1 - Wolf (3) <color=red>80</color> | 2 - Bear (7) <color=red>150.5</color>", o);
            Assert.Contains("Не загружены данные по Crosspromo", o);
            // Reward sets the character text, and Restart goes back to the menu.
            Assert.Contains("text CharText: Reward", s.Do("click btnReward\nshow"));
            Assert.Contains("scene Menu (0)", s.Do("click btnRestart\nwait 0.1\nshow"));
        }

        [Fact]
        public void BrakeZoneAndCatSpawner()
        {
            using var s = Session.Game();
            s.Do("enter BrakeZone Car");
            // A car inside the brake zone is flagged, and the flag clears on exit.
            Assert.True(s.Get<Car>("Car").inBrakeZone);
            s.Do("exit BrakeZone Car\nenter CatSpawner Player");
            Assert.False(s.Get<Car>("Car").inBrakeZone);
            // The player entering the cat spawner places a cat at (25, 0, 25).
            Assert.Equal(new Vector3(25, 0, 25), Runner.Find("SpawnedCat(Clone)").transform.position);
        }

        [Fact]
        public void SmallPartsWithoutAScene()
        {
            using var s = Session.Game();
            var satiety = Player.Instance.GetAbility<Satiety>();
            var blocker = new GameObject("Blocker");
            blocker.AddComponent<AbilityDelayedDeactivator>().parent = satiety;
            satiety.AddDeactivator(blocker);
            // A registered deactivator switches satiety off while it exists; once it is destroyed,
            // satiety is back on by the next wait.
            Assert.False(satiety.gameObject.activeSelf);
            Object.Destroy(blocker);
            s.Do("wait 0.1");
            Assert.True(satiety.gameObject.activeSelf);

            var tiles = new GameObject("Tiles").AddComponent<Image>();
            tiles.rectTransform.sizeDelta = new Vector2(200, 20);
            var bar = new GameObject("TiledBar").AddComponent<Bar>();
            bar.type = Bar.Type.Tiled;
            bar.onTiles = tiles;
            s.Do("wait 0.1");
            bar.Fill = 3;
            // Fill 3 narrows the 200-wide tile image to 60, three times its 20-unit height.
            Assert.Equal(new Vector2(60, 20), tiles.rectTransform.sizeDelta);

            var shop = new ShopBalance(new[] { new ShopItemBalance { name = "wing", price = 5, value = 1 }, new ShopItemBalance { name = "wing", price = 9 } });
            // Of two items named wing, GetItem returns the first (price 5); an unknown name gives
            // null.
            Assert.Equal(5, shop.GetItem("wing").price);
            Assert.Null(shop.GetItem("claw"));
            // ToString wraps labels in green and values in yellow rich-text color tags.
            Assert.Equal("<color=green>ShopItem</color> Name:<color=yellow>wing</color> Price:<color=yellow>5</color> Value:<color=yellow>1</color>", shop.GetItem("wing").ToString());
            Assert.Equal("<color=green>Level</color> index:<color=yellow>2</color> speed:<color=yellow>3</color> time:<color=yellow>60</color> score:<color=yellow>300</color>",
                new LevelBalance { index = 2, speed = 3, time = 60, score = 300 }.ToString());
        }
    }
}
