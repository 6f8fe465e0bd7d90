using System;
using System.IO;
using Play;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>A player's session: the start program's scenes and command runner, with a prefs file of its own.</summary>
    public sealed class Session : IDisposable
    {
        readonly StringWriter output = new StringWriter();
        readonly string prefs = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".prefs");
        public Runner Runner;

        public Session()
        {
            Runner = new Runner(prefs, output);
        }

        /// <summary>Plays the commands and answers what they printed; a script error fails the test.</summary>
        public string Do(string commands)
        {
            int from = output.GetStringBuilder().Length;
            Runner.Run(commands);
            string printed = output.ToString().Substring(from);
            Assert.DoesNotContain("error:", printed);
            return printed;
        }

        /// <summary>The program started again on the same saved progress.</summary>
        public void Restart()
        {
            PlayerPrefs.Save();
            Runner = new Runner(prefs, output);
        }

        /// <summary>The game scene, entered from the menu by a player who has seen the tutorial and has these saved values.</summary>
        public static Session Game(bool missions = false, params (string key, int value)[] saved)
        {
            var session = new Session();
            PlayerPrefs.SetInt("tut", 1);
            foreach (var (key, value) in saved) PlayerPrefs.SetInt(key, value);
            session.Do((missions ? "click btnMissions" : "click btnFree") + "\nwait 0.1");
            return session;
        }

        public T Get<T>(string name) where T : Component
        {
            return Runner.Find(name).GetComponent<T>();
        }

        public void Dispose()
        {
            File.Delete(prefs);
        }
    }
}
