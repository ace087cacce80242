// Drives the game through host/ as a user would, with a PlayerPrefs file of its own. The engine
// stand-in's state is static, so tests run one at a time.
using System;
using System.IO;
using System.Linq;
using Host;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Play : IDisposable
    {
        readonly StringWriter output = new();
        readonly string prefs = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".txt");
        Game game;

        public Play() => Restart();

        // Everything the game has printed so far, the start-up screen included.
        public string Output => output.ToString();

        public void Restart() => game = new Game(prefs, output);

        // Plays the commands and answers what they printed, as lines.
        public string[] Do(params string[] commands)
        {
            int from = output.GetStringBuilder().Length;
            foreach (var c in commands) game.Do(c);
            return output.ToString()[from..].Split('\n', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries);
        }

        public string[] Show() => Do("show");

        // Past the splash and the title to the start screen.
        public void ToStartScreen() => Do("tap", "wait 0.1", "click Do_ToMenu3", "wait 1");

        // On through the tutorial, on the first run, to the level select.
        public void ToLevelSelect()
        {
            ToStartScreen();
            Do("click Do_RequestMenu4", "wait 0.1");
            if (GameObject.Find("tutorial") != null) Do("click Do_TutorialOK_", "click Do_TutorialOK_", "click Do_TutorialOK_");
            Do("wait 1.5");
        }

        public void PlayLevel(int n)
        {
            ToLevelSelect();
            Do("click Do_LoadLevel" + n, "wait 2");
        }

        // Every member of the family comes to rest on the ground.
        public string[] Win() => Do(GameObject.FindGameObjectsWithTag("cha").Select(c => "touch " + c.name + " Ground").Append("wait 1").ToArray());

        public string[] Link(string query) => Do("link seasonsoflife://games/seasons-of-life/challenge/?" + query, "wait 1");

        public void Accept(string level, int draws)
        {
            Do("tap", "wait 0.1");
            Link($"level={level}&draws={draws}");
            Do("click Do_ActivateChallenge_", "wait 2");
        }

        public void Dispose() => File.Delete(prefs);
    }
}
