using System;
using System.IO;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Runner;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Explorers.Tests
{
    /// <summary>
    /// Starts a scene as the host does, on a PlayerPrefs folder of its own, and runs frames. Tests run
    /// one after another (xunit.runner.json), each starting the game afresh.
    /// </summary>
    public static class GameHarness
    {
        /// <summary>The PlayerPrefs folder of the running game (EXPLORERS_DATA_DIR).</summary>
        public static string PrefsFolder { get; private set; }

        /// <summary>
        /// Starts the scene on new, empty PlayerPrefs; for Main, runs frames until the local player is
        /// initialized unless told not to (then call <see cref="UntilInitialized"/>).
        /// </summary>
        public static void Start(string scene = "Main", bool untilInitialized = true)
        {
            if (PrefsFolder != null && Directory.Exists(PrefsFolder))
            {
                Directory.Delete(PrefsFolder, true);
            }
            PrefsFolder = Path.Combine(Path.GetTempPath(), "explorers-tests", Guid.NewGuid().ToString("N"));
            Load(scene, untilInitialized);
        }

        /// <summary>Quits the game and starts the scene again on the same PlayerPrefs, as a restart of the host.</summary>
        public static void Restart(string scene = "Main")
        {
            StandIn.Quit();
            Load(scene, true);
        }

        /// <summary>Frames until LocalPlayer is initialized; fails after 10 seconds of game time.</summary>
        public static void UntilInitialized()
        {
            for (int frame = 0; frame < 600 && !(LocalPlayer.Instance && LocalPlayer.Instance.IsInitialized); frame++)
            {
                StandIn.Frame();
            }
            if (!LocalPlayer.Instance || !LocalPlayer.Instance.IsInitialized)
            {
                throw new InvalidOperationException("The local player was not initialized.");
            }
        }

        public static void Frames(float seconds)
        {
            StandIn.RunSeconds(seconds);
        }

        /// <summary>What the game logs (standard output) while the action runs.</summary>
        public static string Logged(Action action)
        {
            TextWriter console = Console.Out;
            StringWriter log = new StringWriter();
            Console.SetOut(log);
            try
            {
                action();
            }
            finally
            {
                Console.SetOut(console);
            }
            return log.ToString();
        }

        /// <summary>
        /// The runner and the quests are static and outlive a scene: a run a test left going is
        /// reset and shut down, and its pickups are dropped (the next player's start would else be
        /// paid them).
        /// </summary>
        private static void StopRunner()
        {
            RunnerManager runner = RunnerManager.Instance;
            runner.ScoreModule?.Pickups.Clear();
            runner.Reset();
            if (runner.IsInitialized)
            {
                runner.ShutDown();
            }
            QuestManager.Shutdown();
        }

        private static void Load(string scene, bool untilInitialized)
        {
            StopRunner();
            Environment.SetEnvironmentVariable("EXPLORERS_DATA_DIR", PrefsFolder);
            StandIn.Reset();
            SceneManager.LoadScene(scene);
            if (scene == "Main" && untilInitialized)
            {
                UntilInitialized();
            }
        }
    }
}
