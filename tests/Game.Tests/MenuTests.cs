/*
 * Drives the menu scene through Session command scripts, then checks the printed "show" output,
 * scene components and saved PlayerPrefs. The areas covered are first-start seeding, the level
 * list and its stars, free or missions play, sound and control options, links and quit, the score
 * counter, the daily reward, and panel dragging and scroll arrows. Each test owns a Session whose
 * Restart saves the prefs and starts the program again on them. A test can therefore change saved
 * values and watch the next run use them. Do fails the test whenever a script printed an error.
 */
using System;
using LANRIDOR;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        /// <summary>
        /// Name of the scene the engine has active, read after a short wait so a requested load has
        /// happened.
        /// </summary>
        static string Scene => SceneManager.GetActiveScene().name;

        [Fact]
        public void StartUpSeedsPrefsAndBuildsTheLevelList()
        {
            using var s = new Session();
            // A fresh start seeds the prefs: ten levels, sound at 1, level 1 open with 0 stars and
            // level 10 locked with -1.
            Assert.Equal(10, PlayerPrefs.GetInt("levelMax"));
            Assert.Equal(1f, PlayerPrefs.GetFloat("sound"));
            Assert.Equal(0, PlayerPrefs.GetInt("levelStars1"));
            Assert.Equal(-1, PlayerPrefs.GetInt("levelStars10"));
            string shown = s.Do("wait 0.1\nclick btnStart\nshow");
            Assert.Contains("text Number: 1\n  scroll", shown.Replace("\r", ""));
            Assert.Contains("btnLevel1 btnLevel2 (locked) btnLevel3 (locked)", shown);
            Assert.Contains("btnLevel10 (locked)", shown);
            // Level 1 won with 3 stars, level 2 with 1: the next run opens level 3 and shows their stars.
            PlayerPrefs.SetInt("levelStars1", 3);
            PlayerPrefs.SetInt("levelStars2", 1);
            s.Restart();
            shown = s.Do("wait 0.1\nclick btnStart\nshow");
            Assert.Contains("text Number: 3\n", shown.Replace("\r", ""));
            // Stars follow the buttons in order: level 1 has three opened, level 2 one opened and
            // two locked, and level 3 three locked.
            Assert.Contains("StarOpened1=star StarOpened2=star StarOpened3=star StarOpened1=star StarLocked2=starLocked StarLocked3=starLocked StarLocked1=starLocked StarLocked2=starLocked StarLocked3=starLocked Locker=", shown);
            Assert.Contains("btnLevel3 btnLevel4 (locked)", shown);
            Assert.Equal("3", s.Get<LevelButton>("btnLevel3").textLevelNumber.text);
            var panel = s.Get<MenuManager>("MenuManager").panelLevel;
            // The level grid keeps a constraint count of 2, and its swipe component is on so the
            // list can be dragged.
            Assert.Equal(2, panel.constraintCount);
            Assert.True(panel.GetComponent<SwipePanelLevel>().enabled);
        }

        [Fact]
        public void PlayOpensTheOnlyLevelOrTheListAndLevelButtonsLoadTheirLevel()
        {
            using var s = new Session();
            var mm = s.Get<MenuManager>("MenuManager");
            PlayerPrefs.SetInt("levelMax", 1);
            // With only one level, Start loads it at once: levelCurrent becomes 1, the loading
            // text shows and Game becomes active.
            s.Do("wait 0.1\nclick btnStart");
            Assert.Equal(1, PlayerPrefs.GetInt("levelCurrent"));
            Assert.True(mm.textLoading.activeSelf);
            Assert.Equal("Game", Scene);

            // Once level 2 is open (0 stars instead of -1), Start shows the PopupLevels list
            // instead.
            PlayerPrefs.SetInt("levelStars2", 0);
            s.Restart();
            s.Do("wait 0.1\nclick btnStart");
            Assert.True(Play.Runner.Find("PopupLevels").activeSelf);
            s.Do("click btnLevel2\nwait 0.1");
            Assert.Equal(2, PlayerPrefs.GetInt("levelCurrent"));
            Assert.Equal("Game", Scene);

            s.Restart();
            // Calling the handler directly with 3 saves levelCurrent 3 and loads Game.
            s.Get<MenuManager>("MenuManager").btnLevel(3);
            s.Do("wait 0.1");
            Assert.Equal(3, PlayerPrefs.GetInt("levelCurrent"));
            Assert.Equal("Game", Scene);
        }

        [Fact]
        public void FreeAndMissionsModesAreSavedAndShownOnPause()
        {
            using var s = Session.Game();
            // Free play saves MissionsMode 0 and the pause panel says Free play; entering through
            // Missions saves 1 and names the first task.
            Assert.Equal(0, PlayerPrefs.GetInt("MissionsMode"));
            Assert.Contains("text PauseMissionText: Free play", s.Do("click btnPause\nshow"));
            s.Do("click btnMainMenu\nwait 0.1\nclick btnMissions\nwait 0.1");
            Assert.Equal(1, PlayerPrefs.GetInt("MissionsMode"));
            Assert.Contains("text PauseMissionText: Kill a bird", s.Do("click btnPause\nshow"));
        }

        [Fact]
        public void SoundButtonMutesAndUnmutesKeepingTheSliderValue()
        {
            using var s = new Session();
            var listener = s.Get<AudioListener>("MainCamera");
            // A fresh install's first press turns sound on at the seeded value 1.
            Assert.Contains("slider SoundSlider: 1", s.Do("click btnOptions\nclick btnSoundOnOff\nshow"));
            // Sliding to 0.6 and pressing mutes: the slider shows 0 and the listener is off, yet
            // the saved volume stays 0.6 for the next press to restore.
            Assert.Contains("slider SoundSlider: 0\n", s.Do("slide SoundSlider 0.6\nclick btnSoundOnOff\nshow").Replace("\r", ""));
            Assert.False(listener.enabled);
            Assert.Equal(0.6f, PlayerPrefs.GetFloat("sound"));
            Assert.Contains("slider SoundSlider: 0.6", s.Do("click btnSoundOnOff\nshow"));
            Assert.True(listener.enabled);
        }

        [Fact]
        public void GameSettingsSlidersSetTheVolumesAndAreRestored()
        {
            using var s = Session.Game();
            Assert.Contains("slider MusicSlider: 1", s.Do("click btnPause\nshow"));
            s.Do("slide SoundSlider 0.3\nslide MusicSlider 0.5");
            // The sound slider sets the effect sources and the music slider sets the Music source.
            Assert.Equal(0.3f, s.Get<AudioSource>("soundPlayerAttack").volume);
            Assert.Equal(0.5f, s.Get<AudioSource>("Music").volume);
            // Leaving for the menu and entering the game again restores both sliders from their
            // saved values.
            string shown = s.Do("click btnMainMenu\nwait 0.1\nclick btnFree\nwait 0.1\nclick btnPause\nshow");
            Assert.Contains("slider SoundSlider: 0.3", shown);
            Assert.Contains("slider MusicSlider: 0.5", shown);
        }

        [Fact]
        public void ControlTypeIsHighlightedSavedAndRestored()
        {
            using var s = new Session();
            // Only the chosen control type is drawn at full alpha; the others are dimmed to 0.25.
            const string chosen = "btnControlType0 (alpha 0.25) btnControlType1 btnControlType2 (alpha 0.25)";
            Assert.Contains(chosen, s.Do("click btnOptions\nclick btnControlType1\nshow"));
            s.Restart();
            // Options shows the same choice after a restart, so it was saved.
            Assert.Contains(chosen, s.Do("click btnOptions\nshow"));
        }

        [Fact]
        public void QuitEndsTheProgramAndLinksOpenTheirAddress()
        {
            using var s = new Session();
            // The site button prints the address it opens.
            Assert.Contains("open url: https://example.org/bird-game", s.Do("click btnSite"));
            s.Do("click btnQuit\nshow");
            // Quit sets the engine's quit flag.
            Assert.True(Engine.Quit);
        }

        [Fact]
        public void CountersFollowTheGameAndTheSavedScores()
        {
            using var s = new Session();
            PlayerPrefs.SetInt("scores", 500);
            // tut 1 marks the tutorial as seen, so Free goes straight into play.
            PlayerPrefs.SetInt("tut", 1);
            s.Restart();
            Assert.Contains("text ScoreCounter: 500", s.Do("wait 0.1\nshow"));
            Assert.Contains("text ScoreCounter: 500", s.Do("click btnFree\nwait 0.1\nshow"));
            // The health upgrade costs 100 here, so the counter drops from 500 to 400 and keeps
            // that value back in the menu.
            Assert.Contains("text ScoreCounter: 400", s.Do("click btnShop\nclick btnUpgradeHealth\nclick btnShopClose\nshow"));
            Assert.Contains("text ScoreCounter: 400", s.Do("click btnPause\nclick btnMainMenu\nwait 0.1\nshow"));
        }

        [Fact]
        public void DailyRewardShowsTheDaySinceTheFirstPlayWrappingOverTheWeek()
        {
            using var s = new Session();
            // A first start records today as firstPlayDate and shows day 1.
            Assert.Contains("TodayImage=day1", s.Do("wait 0.1\nshow"));
            Assert.Equal(DateTime.Today.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("firstPlayDate"));
            PlayerPrefs.SetString("firstPlayDate", DateTime.Today.AddDays(-9).ToString("yyyy-MM-dd"));
            s.Restart();
            // Nine days after the first play, 9 mod 7 = 2 days into the week, so day 3 is shown.
            Assert.Contains("TodayImage=day3", s.Do("wait 0.1\nshow"));
        }

        [Fact]
        public void MenuPanelsFillTheScreenAndTheLevelPanelFollowsTheDrag()
        {
            using var s = new Session();
            Assert.Null(Play.Runner.Find("PanelTop"));
            var main = s.Get<RectTransform>("PanelMain");
            Assert.Equal(Vector3.zero, main.localPosition);
            // PanelMain sits at its parent's origin with no size delta.
            Assert.Equal(Vector2.zero, main.sizeDelta);
            s.Do("wait 0.1\nclick btnStart");
            var panel = s.Get<Transform>("PanelLevel");
            // The level panel starts at x 640.
            Assert.Equal(640f, panel.position.x);
            s.Do("mouse 600 300\ndown PanelLevel\nmouse 300 300\nwait 3");
            // Dragging the pointer from x 600 to 300 moves the panel by the same 300 units, to
            // 340, within one unit.
            Assert.Equal(340f, panel.position.x, 1);
            s.Do("mouse -3000 300\nwait 3");
            // A drag far to the left stops the panel at its left border.
            Assert.Equal(panel.GetComponent<SwipePanelLevel>().leftBorderX, panel.position.x);
            s.Do("mouse 3000 300\nwait 3\nup PanelLevel\nmouse 0 300\nwait 1");
            // A drag far to the right brings it back to 640, and pointer moves after release no
            // longer drag it.
            Assert.Equal(640f, panel.position.x);
        }

        [Fact]
        public void SwipeGivesPointerMotionAndScrollArrowsGlideWithinTheStrip()
        {
            using var s = new Session();
            var swipe = s.Get<SimpleSwipe>("Swipe");
            s.Do("wait 0.1\nmouse 100 100\nmouse down\nmouse 150 120");
            // A 50 by 20 pixel move reads as dx 1 and dy 0.4, the same ratio.
            Assert.Equal(1f, swipe.dx, 3);
            Assert.Equal(0.4f, swipe.dy, 3);
            s.Do("mouse up\nmouse 300 300");
            // Releasing the button clears the motion, so later moves give 0.
            Assert.Equal(0f, swipe.dx);
            // Each arrow press glides the strip a quarter of the way: one press reaches 0.25, four
            // more stop at the end (1.00), and one left press returns to 0.75.
            Assert.Contains("scroll ItemsScroll: 0.25", s.Do("click btnScrollRight\nwait 0.5\nshow"));
            Assert.Contains("scroll ItemsScroll: 1.00", s.Do("click btnScrollRight\nclick btnScrollRight\nclick btnScrollRight\nclick btnScrollRight\nwait 1\nshow"));
            Assert.Contains("scroll ItemsScroll: 0.75", s.Do("click btnScrollLeft\nwait 0.5\nshow"));
            // gliding back to the start ends, so the player's own drag afterwards stays
            var items = s.Get<ScrollRect>("ItemsScroll");
            s.Do("click btnScrollLeft\nclick btnScrollLeft\nclick btnScrollLeft\nwait 1");
            items.horizontalNormalizedPosition = 0.5f;
            Assert.Contains("scroll ItemsScroll: 0.50", s.Do("wait 0.5\nshow"));
        }
    }
}
