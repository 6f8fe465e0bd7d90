// Scene 1 "Game": the world around the player: animals, food, branches, nests, home, water, cage, feeders.
using UnityEngine;
using UnityEngine.UI;
using static Play.Build;

namespace Play
{
    static partial class GameScene
    {
        static void World(GameObject player)
        {
            Go("Ground").At(0, -1, 0).Col();
            Go("Roof", layer: 31).At(30, 10, 0).Col();
            Go("Water", tag: "water").At(-50, -1, 0).Col(true);
            Go("Home", tag: "Home").At(5, 0, 5).Col(true);

            for (int i = 0; i < 5; i++) Creature("Wolf", null, 10 + 3 * i, 0, 10, 30, aggressive: true);
            Creature("Bear", null, -10, 0, 15, 60, aggressive: true);
            Creature("Bird", null, 0, 5, 25, 20, flies: true);
            Creature("BossEagle", null, 60, 0, 60, 200, aggressive: true, boss: true, flies: true);

            var cage = Go("Cage", tag: "cage").At(-15, 0, -5);
            cage.Col(true);
            var c = cage.AddComponent<Deadline.Resources.Cage>();
            c.animal = Creature("CagedBird", cage, 0, 0, 0, 20, flies: true).GetComponent<Animal>();
            Ability<AllyAbility>("CagedBirdAlly", c.animal.gameObject);

            for (int i = 1; i <= 2; i++) Go("Fish" + i, tag: "food").At(3 * i, 0, -3).Col();
            for (int i = 1; i <= 10; i++)
            {
                var branch = Go("Branch" + i, tag: "branch").At(i, 0, 3);
                branch.Col();
                branch.AddComponent<Rigidbody>();
            }
            for (int i = 1; i <= 3; i++)
            {
                var feeder = Go("Feeder" + i).At(20 * i, 0, -20);
                feeder.Col(true);
                feeder.AddComponent<CountEaTS>().number = i;
            }

            var nests = Go("NestController").AddComponent<NestController>();
            nests.nests = new[] { NestPlace("NestPlace1", nests, 15, 0, 0), NestPlace("NestPlace2", nests, -15, 0, 20) };

            var spawner = Go("CatSpawner").At(25, 0, 25);
            spawner.Col(true);
            spawner.AddComponent<CatInstanieter>().cat = Go("SpawnedCat", prefabs);
            var car = Go("Car").At(0, 0, -40);
            car.Col();
            car.AddComponent<Car>();
            var zone = Go("BrakeZone").At(0, 0, -40);
            zone.Col(true);
            zone.AddComponent<breakzone>();
        }

        static GameObject NestPlace(string name, NestController control, float x, float y, float z)
        {
            var place = Go(name, tag: "nestPlace").At(x, y, z);
            place.Col(true);
            var nest = place.AddComponent<NestScript>();
            nest.myControl = control;
            nest.nestsLeveled = new GameObject[6];
            for (int i = 0; i < 6; i++) nest.nestsLeveled[i] = Go(name + "Stage" + (i + 1), prefabs);
            nest.chickens = Go("Chicks", prefabs);
            nest.adultPigeon = Go("AdultBird", prefabs);
            nest.Female = Go("Female", place, false).At(3, 0, 0);
            nest.Female.AddComponent<Female>().an = nest.Female.AddComponent<Animator>();
            nest.birthPart = Go("BirthParticles", place, false);
            nest.NestText = Go("NestText", place).At(0, 2, 0);
            nest.NestText.AddComponent<TextLooker>();
            Go("EggMark", place).At(0, 0.5f, 0).AddComponent<EggMark>();
            return place;
        }

        /// <summary>An animal of the other side with its trigger and abilities, each on its own child object.</summary>
        static GameObject Creature(string name, GameObject parent, float x, float y, float z, float health,
            bool aggressive = false, bool boss = false, bool flies = false)
        {
            var go = Go(name, parent, tag: "animal").At(x, y, z);
            go.AddComponent<Rigidbody>();
            go.AddComponent<Animator>();
            go.Col();
            go.AddComponent<Animal>().side = Animal.Side.Enemie;
            var trigger = Go(name + "Trigger", go);
            trigger.Col(true);
            var ptc = Trigger(trigger);
            Ability<MoveAbility>(name + "Move", go).moveSpeed = 2;
            Ability<PathFindAbility>(name + "PathFind", go);
            var hp = Ability<Health>(name + "Health", go);
            hp.maxValue = health;
            var attack = Ability<AttackAbility>(name + "Attack", go);
            attack.trigger = ptc;
            attack.attackSound = go.AddComponent<AudioSource>(); // a bear's or wolf's own; the others take the player's
            if (aggressive)
            {
                Ability<PeacefulAbility>(name + "Peaceful", go);
                Ability<AgressiveAbility>(name + "Agressive", go).triggerCollider = ptc;
            }
            if (boss) Ability<BossAbility>(name + "Boss", go);
            if (flies)
            {
                Ability<FlyAbility>(name + "Fly", go).disableAbilityItself = false;
                var fear = Ability<FearAbility>(name + "Fear", go);
                fear.gameObject.Col(true);
            }
            return go;
        }
    }
}
