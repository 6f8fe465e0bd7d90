/*
 * Scenario tests for the game: each one opens a Session (new Session() or Session.Game(...)),
 * drives it with newline-separated Do commands such as click, down, up, wait, axis, enter, exit
 * and show, and checks the returned text with Has and Lacks. They also check PlayerPrefs values
 * and objects fetched by name through Get or Runner.Find. The numbers in the asserts (prices, star
 * thresholds, regeneration rates) are the rules these scenarios hold the game to.
 */
using LANRIDOR;
using Play;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Each part may match anywhere in the whole output, so separate parts can come from
        /// different lines; a part with a space, like "btnResurrect btnLoseRestart", needs that
        /// exact run of text.
        /// </summary>
        static void Has(string printed, params string[] parts) { foreach (var p in parts) Assert.Contains(p, printed); }
        /// <summary>
        /// Unlike Has, this checks each line on its own and skips lines starting with '&gt;', so a
        /// name found only on such lines does not fail.
        /// </summary>
        static void Lacks(string printed, params string[] parts)
        {
            foreach (var line in printed.Split('\n')) if (!line.StartsWith(">")) foreach (var p in parts) Assert.DoesNotContain(p, line);
        }
        static bool Active(string name) { return Runner.Find(name) != null; }

        [Fact]
        public void FirstRunShowsTheTutorialFrozenAndLaterRunsGoStraightToPlay()
        {
            using var s = new Session();
            // The score set here shows as 40 again after Restart without being set anew, so prefs
            // outlive a restart; with tut at 1, that second run shows no tutorial and no frozen
            // time.
            PlayerPrefs.SetInt("scores", 40);
            Has(s.Do("click btnFree\nwait 0.1\nshow"), "time scale 0", "text MoneyText: 40", "text TutorialText");
            Assert.Equal(1, PlayerPrefs.GetInt("tut"));
            Has(s.Do("click btnTutClose\nwait 0.1\nshow"), "time scale 1");
            s.Restart();
            var again = s.Do("click btnFree\nwait 0.1\nshow");
            Has(again, "time scale 1", "text MoneyText: 40");
            Lacks(again, "TutorialText");
        }

        [Fact]
        public void PauseShopAndMapFreezeTimeWithTheirPanelAndInfoFades()
        {
            using var s = new Session();
            // 2.9 s after the tutorial closes the info text is fully opaque; at 4.0 s its alpha
            // must lie between 0.001 and 0.05.
            s.Do("click btnFree\nwait 0.1\nclick btnTutClose\nwait 2.9");
            var info = s.Get<Text>("InfoText");
            Assert.Equal(("Find food and build a nest", 1f), (info.text, info.color.a));
            s.Do("wait 1.1");
            Assert.InRange(info.color.a, 0.001f, 0.05f);
            // Pause, shop and map each set time scale 0 and hide btnFly; pause and map also print
            // an ad line.
            var paused = s.Do("click btnPause\nwait 1\nshow");
            Has(paused, "ad: pause", "time scale 0", "btnResume", "text PauseMissionText: Free play");
            Lacks(paused, "btnFly", "btnShopClose");
            Has(s.Do("click btnResume\nshow"), "time scale 1", "btnFly");
            var shop = s.Do("click btnShop\nshow");
            Has(shop, "time scale 0", "btnShopClose");
            Lacks(shop, "btnFly", "btnResume");
            var map = s.Do("click btnShopClose\nclick btnMap\nshow");
            Has(map, "ad: entermap", "time scale 0", "btnMapClose");
            Lacks(map, "btnFly", "btnShopClose");
            Has(s.Do("click btnMapClose\nshow"), "time scale 1", "btnFly");
        }

        [Fact]
        public void LoseWinAndTheEndButtons()
        {
            using var s = Session.Game(missions: true);
            // Losing in water lists btnResurrect right before btnLoseRestart; resurrecting
            // restores 100/100 health.
            Has(s.Do("enter Lander Water\nshow"), "ad: lose", "time scale 0", "btnResurrect btnLoseRestart");
            Has(s.Do("click btnResurrect\nwait 0.1\nshow"), "time scale 1", "Health 100/100", "btnFly");
            // Level 3 finished with 200 points gives two stars, levelStars3 = 2, and saved scores
            // at 200.
            PlayerPrefs.SetInt("levelCurrent", 3);
            s.Get<GameManager>("GameManager").ScoresOnCurrentLevel = 200;
            Has(s.Do("click btnPause\nclick btnFinishLevel\nshow"), "time scale 0", "Star1=star Star2=star NoStar3=starLocked");
            Assert.Equal((2, 200), (PlayerPrefs.GetInt("levelStars3"), PlayerPrefs.GetInt("scores")));
            // Next level reloads scene Game (build index 1) and moves levelCurrent from 3 to 4.
            Has(s.Do("click btnNextLevel\nwait 0.1\nshow"), "scene Game (1)", "time scale 1", "text MoneyText: 200");
            Assert.Equal(4, PlayerPrefs.GetInt("levelCurrent"));
            // Two attacks on the bird count one step of mission progress; Restart sets it back to
            // 0.
            s.Do("enter PlayerTrigger Bird\nclick btnAttack\nclick btnAttack");
            Assert.Equal(1, PlayerPrefs.GetInt("Mission_Mission_progress"));
            Has(s.Do("click btnPause\nclick btnRestart\nwait 0.1\nshow"), "scene Game (1)", "text MissionText: Kill a bird");
            Assert.Equal(0, PlayerPrefs.GetInt("Mission_Mission_progress"));
            Has(s.Do("click btnPause\nclick btnMainMenu\nwait 0.1\nshow"), "scene Menu (0)", "time scale 1");
        }

        [Fact]
        public void WinStarsKeepTheBestAndNextLevelStopsAtTheLast()
        {
            using var s = Session.Game();
            // On the last level, 10, next level keeps levelCurrent at 10, and levelStars10 keeps
            // the best result, 3 from 300 points, after a 199-point win earns one star.
            PlayerPrefs.SetInt("levelCurrent", 10);
            foreach (var (score, stars) in new[] { (300, "Star3=star"), (199, "Star1=star NoStar2=starLocked") })
            {
                s.Get<GameManager>("GameManager").ScoresOnCurrentLevel = score;
                Has(s.Do("click btnPause\nclick btnFinishLevel\nshow"), stars);
                s.Do("click btnNextLevel\nwait 0.1");
                Assert.Equal((3, 10), (PlayerPrefs.GetInt("levelStars10"), PlayerPrefs.GetInt("levelCurrent")));
            }
            // Both wins add to the saved scores: 300 + 199 = 499.
            Assert.Equal(499, PlayerPrefs.GetInt("scores"));
        }

        [Fact]
        public void BuyingSpendsSavedMoneyOnlyWhenThereIsEnough()
        {
            // With 150 saved, the first health upgrade costs 100 and leaves 50; the second is
            // refused, charges nothing and leaves the bar at 1/4.
            using var s = Session.Game(false, ("scores", 150));
            s.Do("click btnShop\nclick btnUpgradeHealth");
            Assert.Equal(50, PlayerPrefs.GetInt("scores"));
            Has(s.Do("click btnUpgradeHealth\nshow"), "text NoMoneyText: Not enough money", "bar BarHealth: 1/4");
            Assert.Equal(50, PlayerPrefs.GetInt("scores"));
            Has(s.Do("click btnNoMoneyClose\nclick btnShopClose\nshow"), "text MoneyText: 50");
        }

        [Fact]
        public void JoystickForwardAndFlightMoveThePlayer()
        {
            using var s = Session.Game();
            var p = Player.Instance.transform;
            // One second of btnForward moves the player 8 to 12 units along z; a second of axis 1
            // -1 then backs it 0.05 to 0.5 units and turns its yaw to 60-110 degrees.
            s.Do("down btnForward\nwait 1\nup btnForward");
            float z = p.position.z;
            Assert.InRange(z, 8f, 12f);
            s.Do("axis 1 -1\nwait 1\naxis 0 0");
            Assert.InRange(z - p.position.z, 0.05f, 0.5f);
            Assert.InRange(p.eulerAngles.y, 60f, 110f);
            Has(s.Do("enter PlayerTrigger Fish1\nshow"), "btnEat");
            // Take-off puts the player at y 2 with gravity off and swaps btnFly and btnEat for
            // btnSprint.
            var flying = s.Do("click btnFly\nshow");
            Has(flying, "flying", "btnSprint");
            Lacks(flying, "btnEat", "btnFly");
            Assert.Equal((2f, false), (p.position.y, Player.Instance.rb.useGravity));
            s.Do("axis 0 1\nwait 40");
            // After 40 s of axis 0 1, y is exactly 100, so the rise must stop there; endurance is
            // left at 58-62 and the camera within one unit.
            Assert.Equal(100f, p.position.y);
            Assert.InRange(Player.Instance.GetAbility<Endurance>().Value, 58f, 62f);
            Assert.True(Vector3.Distance(Runner.Find("MainCamera").transform.position, p.position) < 1f);
        }

        [Fact]
        public void LanderLandsOnSurfacesFliesOffTheLastSpawnsACatOnTheRoofAndDrownsInWater()
        {
            using var s = Session.Game();
            var rb = Player.Instance.rb;
            // Leaving one of two surfaces keeps the body non-kinematic; leaving the last one makes
            // it kinematic.
            s.Do("click btnFly\nenter Lander Ground\nenter Lander Roof\nexit Lander Ground");
            Assert.False(rb.isKinematic);
            s.Do("wait 10\nexit Lander Roof");
            Assert.True(rb.isKinematic);
            // The cat appears between 14.5 and 15.5 s after landing on the roof, at x 0, 10, 20 or
            // 30.
            s.Do("enter Lander Roof\nwait 14.5");
            Assert.False(Active("Cat(Clone)"));
            s.Do("wait 1");
            Assert.Contains(Runner.Find("Cat(Clone)").transform.position.x, new[] { 0f, 10f, 20f, 30f });
            Has(s.Do("enter Lander Water\nshow"), "ad: lose", "btnResurrect");
        }

        [Fact]
        public void SprintInFlightSpeedsUpDrainsEnduranceAndLocksWhenEmpty()
        {
            using var s = Session.Game();
            Lacks(s.Do("show"), "btnSprint");
            var move = s.Get<MoveAbility>("Move");
            // Sprinting in flight doubles the multiplier, lights Trail1, passes z 20 in one second
            // and leaves endurance at 93-95.
            s.Do("click btnFly\ndown btnSprint\nwait 1");
            Assert.Equal(2f, move.speedMultiplyer);
            Assert.True(Active("Trail1") && Player.Instance.transform.position.z > 20f);
            Assert.InRange(Player.Instance.GetAbility<Endurance>().Value, 93f, 95f);
            s.Do("up btnSprint");
            Assert.Equal((1f, false), (move.speedMultiplyer, Active("Trail1")));
            // Twenty seconds of sprint empty endurance: sprint turns off, the multiplier drops to
            // 0.4 and forward is cleared.
            Has(s.Do("down btnSprint\nwait 20\nshow"), "btnSprint (off)", "Endurance 0/100");
            Assert.Equal((0.4f, false, false), (move.speedMultiplyer, move.forward, Active("Trail1")));
        }

        [Fact]
        public void EnduranceRegenFollowsInputAndLowEnduranceSlowsDown()
        {
            using var s = Session.Game();
            var e = Player.Instance.GetAbility<Endurance>();
            var move = s.Get<MoveAbility>("Move");
            // Four super attacks leave endurance under 2 and the multiplier at 0.4.
            s.Do("click btnSuperAttack\nclick btnSuperAttack\nclick btnSuperAttack\nclick btnSuperAttack");
            Assert.True(e.Value < 2f);
            Assert.Equal(0.4f, move.speedMultiplyer, 4);
            // Regeneration per second: 10 idle, 5 at input 0.3, 0 at full input; a gain passes
            // between regen - 0.1 and regen * 1.1 + 0.1, so 9.9 to 11.1 when idle.
            foreach (var (input, regen) in new[] { ("0 0", 10f), ("0 0.3", 5f), ("0 1", 0f) })
            {
                float before = e.Value;
                s.Do("axis " + input + "\nwait 1");
                Assert.InRange(e.Value - before, regen - 0.1f, regen * 1.1f + 0.1f);
            }
            s.Do("axis 0 0\nwait 1");
            Assert.Equal(1f, move.speedMultiplyer, 4);
        }

        [Fact]
        public void AttackHitsAnEnemyShowsItsHealthAndAKillPaysAndCounts()
        {
            using var s = Session.Game(missions: true);
            // One attack halves the bird's health and leaves endurance at 94.9-95.5; the bar is
            // gone after 2.1 s.
            s.Do("enter PlayerTrigger Bird\nclick btnAttack");
            Has(s.Do("show"), "bar EnemyHealthBar: 0.50");
            Assert.InRange(Player.Instance.GetAbility<Endurance>().Value, 94.9f, 95.5f);
            Lacks(s.Do("wait 2.1\nshow"), "EnemyHealthBar");
            // 25 for a bird that is not aggressive, 50 for the KillABird task it completes.
            Has(s.Do("click btnAttack\nshow"), "text MoneyText: 75", "text MissionText: Poop on a human");
            Assert.Equal(("food", 75), (s.Get<Animal>("Bird").tag, PlayerPrefs.GetInt("scores")));
        }

        [Fact]
        public void NightAttackSuperAttackAndKillRewards()
        {
            using var s = Session.Game();
            // After a 185 s wait one attack leaves the bear at 45; the super attack then takes it
            // to 20 and the wolf to 5.
            s.Do("wait 185\nenter PlayerTrigger Bear\nclick btnAttack");
            var bear = s.Get<Health>("BearHealth");
            Assert.Equal(45f, bear.Value);
            // a wolf that drowned while in reach leaves an empty entry: the one after it is still hit
            s.Do("enter PlayerTrigger Wolf#2\nenter PlayerTrigger Wolf\nenter WolfTrigger#2 Water\nclick btnSuperAttack");
            Assert.Equal((20f, 5f), (bear.Value, s.Get<Health>("WolfHealth").Value));
            s.Do("exit PlayerTrigger Bear\nclick btnAttack");
            Assert.Contains("text MoneyText: 50", s.Do("show"));
            // The boss eagle set to 10 health dies to one attack and adds 100, taking the money
            // from 50 to 150.
            s.Get<Health>("BossEagleHealth").Value = 10;
            Has(s.Do("enter PlayerTrigger BossEagle\nclick btnAttack\nshow"), "text MoneyText: 150");
        }

        [Fact]
        public void HitsFlashAndDeathStopsEveryAbilityUntilResurrect()
        {
            using var s = Session.Game();
            var hp = Player.Instance.GetAbility<Health>();
            // A bear hit takes the player to 80-90 health within 0.1 s with the damage flash and
            // hit particles; a second later the player is dead.
            s.Do("enter BearTrigger Player\nwait 0.1");
            Assert.InRange(hp.Value, 80f, 90f);
            Assert.True(s.Get<Image>("DamageFader").color.a > 0.5f && Active("HitParticles"));
            Has(s.Do("wait 1\nshow"), "ad: lose", "Health 0/100", "btnResurrect");
            // While dead, no ability object is both active and self-disabling, and the player
            // keeps its Player tag rather than becoming food.
            Assert.All(Player.Instance.abilities, a => Assert.False(a.gameObject.activeSelf && a.disableAbilityItself, a.name));
            Assert.Equal("Player", Player.Instance.tag);
            Has(s.Do("click btnResurrect\nwait 0.05\nshow"), "time scale 1", "Health 100/100", "btnFly btnAttack btnSuperAttack");
            Assert.Equal(0f, s.Get<Image>("DamageFader").color.a);
            Assert.False(Active("HitParticles"));
        }

        [Fact]
        public void AHitOnThePlayerCanKillAnAlly()
        {
            using var s = Session.Game();
            // Opening the cage and waiting 3.2 s gives the player an ally at 20 health.
            s.Do("enter PlayerTrigger Cage\nclick btnOpen\nwait 3.2");
            var ally = Player.Instance.GetAbility<GetAllysAbility>().allies[0];
            Assert.Equal(20f, ally.GetAbility<Health>().Value);
            // Each hit has a 10% chance; the bear's trigger drops the player at its death, so it is entered again.
            for (int i = 0; i < 5 && ally.tag != "food"; i++) s.Do((i > 0 ? "click btnResurrect\n" : "") + "enter BearTrigger Player\nwait 1");
            Assert.Equal((0f, "food"), (ally.GetAbility<Health>().Value, ally.tag));
        }
    }
}
