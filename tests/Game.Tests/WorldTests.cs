/*
 * Plays the game world through Session scripts: animals that chase, flee or take off, eating,
 * sleeping, nest building and feeding, dropping poop from the air, opening cages, and the mission
 * task sequence. Missions enters missions mode at a saved task index and difficulty, so a test
 * starts at the task it needs and watches MissionText and MoneyText advance. The enter and exit
 * commands put a named collider into another object's trigger. Long waits let hunger, sleepiness,
 * the day and nest timers run down.
 */
using System.Linq;
using Play;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class WorldTests
    {
        /// <summary>The game in missions mode, the saved task index selecting the current task.</summary>
        static Session Missions(int task, int difficulty = 1)
        {
            // Saves the difficulty and the task index under Mission_Mission_progress before
            // missions play starts.
            return Session.Game(true, ("difficulty", difficulty), ("Mission_Mission_progress", task));
        }

        static GameObject Find(string name) => Runner.Find(name);
        static float Stat<T>() where T : StatAbility => Player.Instance.GetAbility<T>().Value;
        /// <summary>
        /// Three attacks kill the wolf; leaving and re-entering its trigger brings the dead wolf
        /// back into reach for a following eat or grab.
        /// </summary>
        const string KillWolf = "enter PlayerTrigger Wolf\nclick btnAttack\nclick btnAttack\nclick btnAttack\nexit PlayerTrigger Wolf\nenter PlayerTrigger Wolf\n";

        [Fact]
        public void AnAggressiveAnimalChasesAttacksAndCalmsDownWhenThePlayerEscapes()
        {
            using var s = Missions(5); // "Escape from an eagle"
            s.Do("wait 1");
            var bear = s.Get<AgressiveAbility>("BearAgressive");
            // At task 5 the bear is aggressive at once: it targets the player, has no peaceful
            // part and within a second is nearer than z 14.
            Assert.True(bear.activated);
            Assert.Same(Player.Instance.transform, bear.pathFinder.target);
            Assert.Null(Find("BearPeaceful"));
            Assert.True(Find("Bear").transform.position.z < 14);
            s.Do("enter BearTrigger Player\nwait 0.3\nexit BearTrigger Player");
            // Standing 0.3 s in its trigger costs 20 to 40 health.
            Assert.InRange(Stat<Health>(), 60, 80);
            var o = s.Do("down btnForward\nwait 5\nup btnForward\nwait 0.2\nshow");
            // Five seconds of running away calm it: the peaceful part returns and the path target
            // is cleared.
            Assert.False(bear.activated);
            Assert.NotNull(Find("BearPeaceful"));
            Assert.Null(bear.pathFinder.target);
            // Escaping completes the task, pays 50 and moves on to the next task.
            Assert.Contains("MissionText: Poop on a dog", o);
            Assert.Contains("MoneyText: 50", o);
        }

        [Fact]
        public void FliersTakeOffOrLandToChaseAndFleeOnlyFromAFearfulAnimal()
        {
            using (var s = Session.Game())
            {
                var bird = Find("Bird").GetComponent<Rigidbody>();
                s.Do("enter BirdFear CagedBirdFear\nwait 0.3");
                // Fear of the caged bird does not make the bird take off.
                Assert.False(bird.isKinematic);
                s.Do("enter BirdFear PlayerFear\nwait 1");
                // Fear of the player makes it fly: it turns kinematic and rises above y 7, past z
                // 26.
                Assert.True(bird.isKinematic);
                Assert.True(bird.transform.position.y > 7 && bird.transform.position.z > 26);
                // the flying player comes within 20 units above the eagle: it takes off
                s.Do("click btnFly\naxis 1 0\nwait 0.5\naxis 0 0\ndown btnForward\nwait 6.5\nup btnForward");
                var eagle = s.Get<AgressiveAbility>("BossEagleAgressive");
                Assert.True(eagle.activated);
                // Once airborne the eagle is kinematic, and its ground path finder is removed.
                Assert.True(Find("BossEagle").GetComponent<Rigidbody>().isKinematic);
                Assert.Null(Find("BossEaglePathFind"));
            }
            using (var s = Session.Game())
            {
                // on foot (turning while backing up) at its height: it stays down and chases
                s.Do("axis 1 -1\nwait 0.5\naxis 0 0\ndown btnForward\nwait 7\nup btnForward\nwait 0.2");
                var eagle = s.Get<AgressiveAbility>("BossEagleAgressive");
                Assert.True(eagle.activated);
                // On the ground the eagle stays physical and chases with its path finder aimed at
                // the player.
                Assert.False(Find("BossEagle").GetComponent<Rigidbody>().isKinematic);
                Assert.Same(Player.Instance.transform, eagle.pathFinder.target);
            }
        }

        [Fact]
        public void EatingRestoresHealthAndSatietyAndThreeFeedersCountTheEatTask()
        {
            using var s = Missions(2); // "Eat at three feeders"
            s.Do("wait 210");
            // After 210 s satiety is empty and hunger has cost 5 to 15 health.
            Assert.Equal(0, Stat<Satiety>());
            float health = Stat<Health>();
            Assert.InRange(health, 85, 95);
            var o = s.Do("enter Feeder1 Player\nenter PlayerTrigger Fish1\nshow");
            // A fish in reach shows the eat button.
            Assert.Contains(" btnEat ", o);
            s.Do("click btnEat");
            // A fish restores about 10 health and 10 satiety and is then removed.
            Assert.InRange(Stat<Health>(), health + 9.8f, health + 10);
            Assert.Equal(10, Stat<Satiety>(), 1);
            Assert.Null(Find("Fish1"));
            o = s.Do("enter Feeder2 Player\nenter PlayerTrigger Fish2\nclick btnEat\nshow");
            // Two feeders leave the eat task unfinished.
            Assert.Contains("MissionText: Eat at three feeders", o);
            float satiety = Stat<Satiety>();
            o = s.Do(KillWolf + "enter Feeder3 Player\nclick btnEat\nshow");
            // A wolf eaten at the third feeder gives 30 satiety and completes the task, moving on
            // to nest building.
            Assert.Equal(satiety + 30, Stat<Satiety>(), 0);
            Assert.Contains("MissionText: Build a nest", o);
        }

        [Fact]
        public void EatingAwayFromFeedersOrTwiceAtOneDoesNotCountTheEatTask()
        {
            using var s = Missions(2);
            // of two fish in reach the latest is eaten and the other one stays the next target
            s.Do("enter PlayerTrigger Fish1\nenter PlayerTrigger Fish2\nclick btnEat");
            Assert.Equal((true, false), (Find("Fish1") != null, Find("Fish2") != null));
            s.Do("enter Feeder1 Player\nclick btnEat\nexit Feeder1 Player");
            // Two meals at feeder 2 count once and a meal away from any feeder not at all, so the
            // task index stays at 2.
            s.Do("enter Feeder2 Player\n" + KillWolf + "click btnEat\n" + KillWolf + "click btnEat");
            Assert.Contains("MissionText: Eat at three feeders", s.Do("show"));
            Assert.Equal(2, Mission.Instance.currentTask);
        }

        [Fact]
        public void SleepingAtHomeFreezesTimeThenRefillsSleepinessAndHealth()
        {
            using var s = Session.Game();
            s.Do("wait 260");
            float health = Stat<Health>();
            var o = s.Do("enter PlayerTrigger Home\nclick btnSleep\nwait 1.6\nshow");
            // Sleep stops time, fades to black, shows the sleep icon and leaves only the pause,
            // shop, forward and map buttons.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(Color.black, UIController.Instance.fader.color);
            Assert.Contains("images: ProgressBarIcon=sleep", o);
            Assert.Contains("buttons: btnPause btnShop btnForward btnMap", o);
            o = s.Do("wait 6\nshow");
            Assert.Equal(1, Time.timeScale);
            // About 7.6 s after sleeping began, time runs again, sleepiness is full and health has
            // risen by about 50.
            Assert.InRange(Stat<Sleepinness>(), 99, 100);
            Assert.InRange(Stat<Health>(), health + 49, health + 50);
            // the abilities come back as they were: no grab or poop button on the ground with nothing to grab
            Assert.Contains("btnForward btnFly btnAttack btnSuperAttack btnSleep btnMap", o);
        }

        [Fact]
        public void TooSleepyThePlayerLandsAndSleepsWhereItIs()
        {
            using var s = Session.Game();
            s.Do("wait 100\nenter PlayerTrigger Fish1\nclick btnEat\nenter PlayerTrigger Fish2\nclick btnEat\nclick btnFly\nwait 219");
            // After 219 s of flight that follows 100 s and two fish, sleepiness runs out: the
            // player drops back to physics and sleeps on the spot with time stopped.
            Assert.False(Player.Instance.rb.isKinematic);
            Assert.Equal(0, Time.timeScale);
            s.Do("wait 6");
            Assert.Equal(1, Time.timeScale);
            // Sleeping away from home refills sleepiness only to 33 to 35.
            Assert.InRange(Stat<Sleepinness>(), 33, 35);
        }

        static void BuildNest(Session s)
        {
            // Each branch is grabbed, and the second click lets it go at the nest place.
            for (int i = 1; i <= 10; i++) s.Do($"enter PlayerTrigger Branch{i}\nclick btnGrab\nclick btnGrab");
        }

        [Fact]
        public void ANestIsBuiltOfTenBranchesAndFiveFeedsHatchTheChicks()
        {
            using var s = Missions(3); // "Build a nest", then "Feed Child"
            // Near an empty nest place, the hint asks for a stick.
            Assert.Contains("InfoText: Bring a stick", s.Do("enter PlayerTrigger NestPlace1\nshow"));
            s.Do("enter PlayerTrigger Branch1\nclick btnGrab\nwait 0.1");
            // A grabbed branch is parented to the mouth.
            Assert.Same(s.Get<GrabAbility>("Grab").mouth, Find("Branch1").transform.parent);
            Assert.True(Find("Arrow").transform.forward.x > 0.9f); // Looker: at NestPlace1, the nearest
            s.Do("enter PlayerTrigger Branch2\nexit PlayerTrigger Branch2"); // passing another branch, the held one stays a trigger
            Assert.True(Find("Branch1").GetComponent<Collider>().isTrigger);
            s.Do("click btnGrab");
            // Releasing it starts the nest under NestPlace1 and removes the other place and the
            // nest text.
            Assert.Equal("NestPlace1", Find("Nest").transform.parent.gameObject.name);
            Assert.Null(Find("NestPlace2"));
            Assert.Null(Find("NestText"));
            BuildNest(s);
            // Ten branches bring the chicks; two seconds later the female sits in the nest and the
            // child bar is full.
            Assert.NotNull(Find("Chicks(Clone)"));
            var o = s.Do("wait 2\nshow");
            Assert.Equal(new Vector3(0, 0, -0.353f), Find("Female").transform.localPosition);
            Assert.Contains("bar ChildBar: 1.00", o);
            Assert.Contains("MissionText: Feed Child", o);
            for (int i = 0; i < 5; i++) s.Do(KillWolf + "click btnGrab\nclick btnGrab");
            o = s.Do("wait 0.1\nshow");
            // Five grabbed wolves raise three adult birds and reset the nest, which keeps a feed
            // count of 5.
            Assert.Equal(3, Engine.Objects(false).Count(g => g.name == "AdultBird(Clone)"));
            var nest = s.Get<NestScript>("NestPlace1");
            Assert.Equal((0, 5), (nest.branches, nest.feedCount)); // the next stick starts a new nest
            Assert.Null(Find("Chicks(Clone)"));
            Assert.Null(Find("Female"));
            Assert.NotNull(Find("NestPlace2"));
            Assert.DoesNotContain("ChildBar", o);
            Assert.Contains("MissionText: Escape from an eagle", o);
            Assert.Contains("MoneyText: 350", o); // two tasks 2 x 50, five wolves 5 x 50
        }

        [Fact]
        public void ChicksNotFedInTimeAreLostAndTheNestMarksFollowThePlayer()
        {
            using var s = Session.Game();
            var text = Find("NestText").transform;
            s.Do("wait 0.1");
            // The nest text turns to face the origin to within 0.99.
            Assert.True(Vector3.Dot(text.forward, (Vector3.zero - text.position).normalized) > 0.99f); // TextLooker
            var mark = Find("EggMark").transform;
            mark.localPosition = new Vector3(0, 3, 0);
            s.Do("wait 0.1");
            // A moved egg mark is set back to height 0.5.
            Assert.Equal(0.5f, mark.localPosition.y);
            s.Do("enter PlayerTrigger NestPlace1");
            BuildNest(s);
            // hunger kills the player again and again while the 600 s food timer runs
            while (Time.time < 590) s.Do("wait 10\nclick btnResurrect");
            // The chicks are still there at 590 s.
            Assert.NotNull(Find("Chicks(Clone)"));
            while (Time.time < 602) s.Do("wait 1\nclick btnResurrect");
            var o = s.Do("show");
            // By 602 s the 600 s food timer has run out: the chicks and the child bar are gone.
            Assert.Null(Find("Chicks(Clone)"));
            Assert.DoesNotContain("ChildBar", o);
            var nest = s.Get<NestScript>("NestPlace1");
            Assert.Equal((false, 0), (nest.isHatching, nest.branches)); // hatching ended: the nest is built again from the first stick
        }

        [Fact]
        public void PoopAimsInSlowMotionDropsAndStainsTheAnimalItHits()
        {
            using var s = Missions(1); // "Poop on a human"
            var poop = s.Get<PoopAbility>("Poop");
            // On the ground there is no poop button.
            Assert.DoesNotContain("btnPoop", s.Do("show"));
            s.Do("click btnFly\nclick btnPoop");
            // The first press in flight starts aiming: time scale 0.15, the poop camera on in
            // place of the main camera, and an aim marker.
            Assert.Equal(0.15f, Time.timeScale, 3);
            Assert.True(poop.poopCam.enabled && !poop.mainCamera.enabled);
            Assert.NotNull(Find("Aim"));
            s.Do("click btnPoop");
            // The second press drops: the count falls to 60, 30 below the 90 that a cancelled aim
            // keeps in the next test.
            Assert.Equal(60, poop.poopCurrent);
            var o = s.Do("hit PoopDrop Wolf\nshow");
            // Hitting the wolf parents a stain to it and removes the drop.
            Assert.Equal("Wolf", Find("Stain(Clone)").transform.parent.gameObject.name);
            Assert.Null(Find("PoopDrop"));
            Assert.Contains("MoneyText: 150", o); // 100 for the hit, 50 for the task
            Assert.Contains("MissionText: Eat at three feeders", o);
            s.Do("wait 8");
            // 8 s later the stain is gone, and the time scale and cameras are back.
            Assert.Null(Find("Stain(Clone)"));
            Assert.Equal(1, Time.timeScale);
            Assert.True(!poop.poopCam.enabled && poop.mainCamera.enabled);
        }

        [Fact]
        public void ExitPoopCancelsAimingAndOnlyAnimalsPayWhenHit()
        {
            using var s = Missions(6); // "Poop on a dog"
            var poop = s.Get<PoopAbility>("Poop");
            s.Do("click btnFly\nclick btnPoop\nclick btnClosePoop");
            Assert.Equal(1, Time.timeScale);
            // Cancelling restores time scale 1 and the main camera and spends no poop, leaving 90.
            Assert.Equal(90, poop.poopCurrent);
            Assert.True(!poop.poopCam.enabled && Find("Aim") == null);
            s.Do("click btnPoop\nclick btnPoop\nhit PoopDrop Ground");
            // A drop on the ground pays nothing.
            Assert.Equal(0, GameManager().scores);
            s.Do("wait 8\nclick btnPoop\nclick btnPoop\nhit PoopDrop Bear");
            // A hit on the bear pays 150, 100 for the hit plus 50 for finishing task 6, and the
            // task index moves to 7.
            Assert.Equal(150, GameManager().scores);
            Assert.Equal(7, Mission.Instance.currentTask);
        }

        static LANRIDOR.GameManager GameManager() => LANRIDOR.GameManager.Instance;

        [Fact]
        public void ACageOpensWhileThePlayerStaysAndFreesAnAlly()
        {
            using var s = Session.Game();
            s.Do("enter PlayerTrigger Cage\nclick btnOpen\nwait 1\nexit PlayerTrigger Cage\nwait 0.1");
            // Leaving after 1 s cancels the opening and removes the progress bar.
            Assert.Null(Find("ProgressBar"));
            Assert.NotNull(Find("Cage"));
            var o = s.Do("enter PlayerTrigger Cage\nclick btnOpen\nwait 2\nshow");
            Assert.NotNull(Find("Cage")); // started over: 2 s of the 3 s
            Assert.Contains("images: ProgressBarIcon=openProgress", o);
            s.Do("wait 1.1");
            // Another 1.1 s completes the 3 s, and the cage and bar are removed.
            Assert.Null(Find("Cage"));
            Assert.Null(Find("ProgressBar"));
            var bird = Find("CagedBird").GetComponent<Animal>();
            Assert.Equal(Animal.Side.Ally, bird.side);
            Assert.True(bird.GetAbility<AllyAbility>().isAlly);
            // The freed bird becomes an ally three ways: its side, its ally flag and the player's
            // ally list.
            Assert.Contains(bird, Player.Instance.GetAbility<GetAllysAbility>().allies);
            s.Do("click btnFly\nwait 0.1");
            Assert.True(bird.rb.isKinematic); // the ally follows the player into the air
        }

        [Fact]
        public void MissionTasksShowFadeAdvanceAndStartOver()
        {
            using var m = Missions(6, 9);
            var name = MissionManager.Instance.missionName;
            // The mission name starts opaque, is about half faded at 3.5 s and nearly gone by 4.5
            // s.
            Assert.Equal(1, name.color.a);
            m.Do("wait 3.5");
            Assert.InRange(name.color.a, 0.3f, 0.7f);
            m.Do("wait 1");
            Assert.True(name.color.a < 0.05f);
            var o = m.Do("click btnFly\nclick btnPoop\nclick btnPoop\nhit PoopDrop Bear\nshow");
            var mission = Mission.Instance;
            // Finishing task 6 saves index 7 and shows its progress as 0 out of the needed amount.
            Assert.Equal(7, mission.currentTask);
            Assert.Equal(3, mission.tasks[7].difficulty); // a generated task, sized by difficulty
            Assert.Contains("MissionProgressText: 0/" + mission.tasks[7].neededProgress, o);
            Assert.Equal(7, PlayerPrefs.GetInt("Mission_Mission_progress"));
            o = m.Do("click btnPause\nclick btnResetMissions\nshow");
            Assert.Contains("PauseMissionText: Poop on a human", o); // Reset: task 0 keeps its progress, play goes on at task 1
            o = m.Do("click btnRestart\nwait 0.1\nshow");
            // The restart after the reset begins with Kill a bird and saves progress 0.
            Assert.Contains("MissionText: Kill a bird", o);
            Assert.Equal(0, PlayerPrefs.GetInt("Mission_Mission_progress"));
        }
    }
}
