// The start program: loads scene 0 and plays the commands read from standard input, one a line.
using System;
using UnityEngine;

namespace Play
{
    static class Program
    {
        static void Main(string[] args)
        {
            string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("PLAY_PREFS") ?? "playerprefs.txt";
            var runner = new Runner(prefs, Console.Out);
            string line;
            while (!Engine.Quit && (line = Console.ReadLine()) != null)
                runner.Execute(line);
            PlayerPrefs.Save();
        }
    }
}
