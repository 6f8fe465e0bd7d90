// Scene 1 "Game": the player, every ability on its own child object with its button.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using static Play.Build;

namespace Play
{
    static partial class GameScene
    {
        static GameObject BuildPlayer()
        {
            var player = Go("Player", tag: "Player").At(0, 0, 0);
            player.AddComponent<Rigidbody>();
            player.AddComponent<Animator>();
            player.Col();
            player.AddComponent<Player>().side = Animal.Side.Ally;
            var model = Go("Model", player);
            model.AddComponent<MeshRenderer>().material = new Material("skinBrown");
            var mouth = Go("Mouth", player, tag: "mouth").At(0, 0, 1);
            var trigger = Go("PlayerTrigger", player, tag: "Player");
            trigger.Col(true);
            var ptc = Trigger(trigger);
            ptc.isPlayer = true;

            var move = Ability<MoveAbility>("Move", player);
            move.moveSpeed = 2;
            move.ptc = ptc;
            Hold(Btn("btnForward", hud).gameObject, move, "SetForward", "UnSetForward");

            var sprintButton = Btn("btnSprint", hud, false);
            var fly = Active<FlyAbility>("Fly", player, "btnFly");
            fly.sprintButton = sprintButton.gameObject;
            var sprint = Ability<SprintAbility>("Sprint", player);
            sprint.perLevelSpeedMultipliers = new[] { 2f, 2.5f, 3f };
            sprint.disableAbilityItself = false;
            sprint.button = sprintButton;
            sprint.trails = new[] { Go("Trail1", player, false), Go("Trail2", player, false) };
            Hold(sprintButton.gameObject, sprint, "Enable", "Disable");

            var attack = Active<AttackAbility>("Attack", player, "btnAttack");
            attack.trigger = ptc;
            attack.perLevelDamage = new[] { 10f, 15f, 20f, 25f, 30f };
            attack.enemyHealthBar = Bar("EnemyHealthBar", hud);
            var super = Active<SuperAttackAbility>("SuperAttack", player, "btnSuperAttack");
            super.triggerCollider = ptc;
            super.disableAbilityItself = false;
            Active<EatAbility>("Eat", player, "btnEat").trigger = ptc;

            var grab = Active<GrabAbility>("Grab", player, "btnGrab");
            grab.triggerCollider = ptc;
            grab.disableAbilityItself = false;
            grab.mouth = mouth.transform;
            grab.buttonImage = grab.button.GetComponent<Image>();
            grab.grabSprite = Sprite("grab");
            grab.releaseSprite = Sprite("release");
            grab.feedSprite = Sprite("feed");
            grab.buildSprite = Sprite("build");
            grab.arrow = Go("Arrow", player, false).At(0, 3, 0);
            grab.arrow.AddComponent<Looker>();

            var sleep = Active<SleepAbility>("Sleep", player, "btnSleep");
            sleep.triggerCollider = ptc;
            sleep.sleepSprite = Sprite("sleep");
            var open = Active<Open>("Open", player, "btnOpen");
            open.trigger = ptc;
            open.openProgress = Sprite("openProgress");

            var poop = Active<PoopAbility>("Poop", player, "btnPoop");
            poop.disableAbilityItself = false;
            poop.poopCam = Go("PoopCamera").AddComponent<Camera>();
            poop.poopCam.enabled = false;
            poop.mainCamera = mainCamera;
            poop.btnClosePoop = Btn("btnClosePoop", hud, false).Call(poop, "ExitPoop").gameObject;
            poop.aim = Img("Aim", hud, "aim", false).gameObject;
            poop.poopMax = poop.poopCurrent = 90;
            poop.bar = Bar("PoopBar", hud);
            poop.PopPatricles = Go("PoopParticles", player, false);
            poop.popItSelf = Go("PoopDrop", player, false).At(0, 0, -0.029f);
            poop.popItSelf.AddComponent<Rigidbody>();
            poop.popItSelf.Col();
            var crush = poop.popItSelf.AddComponent<LANRIDOR.PopCrush>();
            crush.shit = Go("Stain", prefabs);
            crush.shit.AddComponent<ShitDestroyer>();

            Ability<Health>("Health", player).hitParticles = Go("HitParticles", player, false);
            foreach (var stat in new StatAbility[] { player.GetComponentInChildren<Health>(true), Ability<Endurance>("Endurance", player),
                Ability<Satiety>("Satiety", player), Ability<Sleepinness>("Sleepinness", player) })
                stat.perLevelMaxValue = new[] { 100f, 120f, 140f, 160f, 180f };
            Ability<GetAllysAbility>("GetAllys", player);
            Ability<MakeChildAbility>("MakeChild", player);
            var fear = Ability<FearAbility>("PlayerFear", player);
            fear.isFearfull = true;
            fear.gameObject.Col(true);

            var customize = Ability<CustomizeAbillity>("Customize", player);
            customize.startModel = model;
            customize.customizable = new[] { Custom("skinBrown", 0), Custom("skinGolden", 300), Custom("skinWhite", 600) };

            var lander = Ability<Lander>("Lander", player);
            lander.gameObject.Col(true);
            lander.collided = new List<GameObject>();
            lander.cat = Go("Cat", prefabs);
            lander.points = new Transform[4];
            for (int i = 0; i < 4; i++) lander.points[i] = Go("CatPoint" + (i + 1)).At(10 * i, 20, -10).transform;
            return player;
        }

        static T Ability<T>(string name, GameObject animal) where T : Ability
        {
            return Go(name, animal).AddComponent<T>();
        }

        static T Active<T>(string name, GameObject player, string button) where T : ActiveAbility
        {
            var ability = Ability<T>(name, player);
            ability.button = Btn(button, hud).Call(ability, "Act");
            return ability;
        }

        static PlayerTriggerCollider Trigger(GameObject go)
        {
            var ptc = go.AddComponent<PlayerTriggerCollider>();
            ptc.collidedObjects = new List<GameObject>();
            ptc.itemCheckers = new List<Ability>();
            return ptc;
        }

        static Customizable Custom(string material, int price)
        {
            return new Customizable { changeMaterial = true, material = new Material(material), price = price };
        }
    }
}
