using System.Collections.Generic;
using System.Linq;
using Explorers.Camera;
using Explorers.GameLogic;
using Explorers.GameLogic.Minigames;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Agents;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Explorers.Tests
{
    /// <summary>Jobs 2 (runner minigame flow) and 10 (runner menu and tally).</summary>
    public class RunnerFlowTests
    {
        private static RunnerManager Runner => RunnerManager.Instance;

        /// <summary>Starts Main and taps the runner's start; past the intro, the countdown is on.</summary>
        private static void StartRunner(bool skipIntro = true)
        {
            GameHarness.Start();
            // A fixed seed keeps the segment chain the same from run to run.
            Random.InitState(7);
            if (skipIntro)
            {
                // Marking the runner intro as shown makes the start go straight to the countdown.
                LocalPlayer.Instance.Record.ShownTutorialIntros = Explorers.UI.Dialogs.IntroDialog.IntroDialogType.RunnerIntro;
            }
            Assert.True(StandIn.Tap("RunnerStart"));
            // A tenth of a second lets the tap open its dialogs and menus before any asserts.
            GameHarness.Frames(0.1f);
        }

        private static void Die()
        {
            // Death is called directly, so no obstacle is needed; the frames let the tally menu
            // open.
            Runner.PlayerController.Death();
            GameHarness.Frames(0.1f);
        }

        [Fact]
        public void StartCountdownRunTallyReplayAndBack()
        {
            StartRunner(skipIntro: false);
            Assert.Contains("text: Swipe left or right to change lanes.", StandIn.Screen());
            // While the intro is up, the runner has not been initialized.
            Assert.False(Runner.IsInitialized);
            // The intro has two pages, so it takes two taps to close.
            StandIn.Tap("ContinueButton");
            StandIn.Tap("ContinueButton");
            GameHarness.Frames(0.1f);

            Assert.Null(StandIn.Find("HUD"));
            Assert.NotNull(StandIn.Find("RunnerMenu"));
            Assert.NotNull(Runner.ScoreModule.ActiveQuest);
            // The countdown shows 3 and keeps the run paused: the vehicle does not move for a
            // whole second.
            Assert.True(Runner.IsPaused);
            Assert.Equal("text: 3", StandIn.Screen().Last(line => line.StartsWith("text:")));
            float start = Runner.PlayerController.Agent.transform.position.z;
            GameHarness.Frames(1f);
            Assert.Equal(start, Runner.PlayerController.Agent.transform.position.z);

            // 1 + 2.5 seconds is past the three-second countdown, so the run is moving.
            GameHarness.Frames(2.5f);
            Assert.False(Runner.IsPaused);
            Assert.True(Runner.PlayerController.Agent.transform.position.z > start);
            // The runner's camera is main during the run; Back hands main back to the world
            // camera.
            Assert.Same(RunnerCameraController.Instance.GetComponent<UnityEngine.Camera>(), UnityEngine.Camera.main);
            Die();
            Assert.Null(StandIn.Find("RunnerMenu"));
            Assert.NotNull(StandIn.Find("TallyMenu"));

            // Read before Replay, which pays the coins picked in this run into the record.
            int coins = LocalPlayer.Instance.Record.Credits.GetValueOrDefault(Currency.Coins);
            int picked = Runner.ScoreModule.Pickups.GetValueOrDefault(Currency.Coins);
            PlayerController first = Runner.PlayerController;
            StandIn.Tap("ReplayButton");
            GameHarness.Frames(0.1f);
            Assert.Equal(coins + picked, LocalPlayer.Instance.Record.Credits.GetValueOrDefault(Currency.Coins));
            Assert.Equal(0, Runner.ScoreModule.TotalScore);
            // Replay builds a new player controller and clears the score, then counts down again.
            Assert.NotSame(first, Runner.PlayerController);
            Assert.Null(StandIn.Find("TallyMenu"));
            Assert.NotNull(StandIn.Find("RunnerMenu"));
            Assert.True(Runner.IsPaused);

            // 3.5 seconds covers the replay's countdown before the second death.
            GameHarness.Frames(3.5f);
            Die();
            StandIn.Tap("BackButton");
            GameHarness.Frames(0.1f);
            Assert.NotNull(StandIn.Find("HUD"));
            Assert.Null(StandIn.Find("TallyMenu"));
            // Back ends the minigame entirely: no current minigame, no player, no cells left.
            Assert.Null(MinigameRuntimeManager.Current);
            Assert.False(Runner.IsInitialized);
            Assert.Null(Runner.PlayerController);
            Assert.Equal(0, Runner.Level.CellCount);
            Assert.Same(CameraController.Instance.GetComponent<UnityEngine.Camera>(), UnityEngine.Camera.main);
        }

        [Fact]
        public void RunnerMenuShowsScoreHeartsAndQuestThenTheTallyCountsUpAndAlternatesWithTheLeaderBoard()
        {
            StartRunner();
            // A best score of 3000 ranks the player fourth among the six names checked below.
            LocalPlayer.Instance.Record.RunnerHighScore = 3000;
            GameHarness.Frames(5f);
            // One point of damage from three hearts turns off Heart3 only.
            Runner.PlayerController.ApplyDamage(1);
            GameHarness.Frames(0.1f);
            RunnerScoreModule score = Runner.ScoreModule;
            Assert.Equal(score.TotalScore.ToString(), StandIn.Find("Score").GetComponent<Text>().text);
            Assert.True(StandIn.Find("Heart2").GetComponent<Image>().enabled);
            Assert.False(StandIn.Find("Heart3").GetComponent<Image>().enabled);
            Assert.Matches(@"^\d+/\d+$", StandIn.Find("Amount").GetComponent<Text>().text);
            Die();
            Assert.True(score.GetScore(ScoreEventType.Distance) > 0);

            // After the delay the first row counts up while the others are still hidden.
            GameHarness.Frames(0.6f);
            // Columns: 1 holds the count in brackets, 3 the score; the Distance row counts up
            // first.
            Text[] distance = StandIn.Find("DistanceRow").GetComponentsInChildren<Text>();
            Assert.All(distance, text => Assert.True(text.enabled));
            // Still counting, so the shown value is below the final distance score.
            Assert.True(int.Parse(distance[3].text) < score.GetScore(ScoreEventType.Distance));
            Assert.False(StandIn.Find("DestructibleRow").GetComponentInChildren<Text>().enabled);

            // 0.6 + 3.6 seconds lets every row finish counting.
            GameHarness.Frames(3.6f);
            foreach (ScoreEventType type in System.Enum.GetValues(typeof(ScoreEventType)))
            {
                Text[] row = StandIn.Find(type + "Row").GetComponentsInChildren<Text>();
                int reward = GameSettings.Instance.GetScoreEventReward(type);
                // The bracket holds score divided by the event's reward, e.g. 50 with a reward of
                // 10 shows "(5)".
                Assert.Equal("(" + score.GetScore(type) / reward + ")", row[1].text);
                Assert.Equal(score.GetScore(type).ToString(), row[3].text);
            }
            Assert.Null(StandIn.Find("LeaderBoardContainer"));

            // The leaderboard comes first once the total is counted, then the score again.
            GameHarness.Frames(0.5f);
            // Once the total is counted the leaderboard replaces the score container for a while.
            Assert.Null(StandIn.Find("ScoreContainer"));
            string[] names = Enumerable.Range(1, 6).Select(i => StandIn.Find("Rank" + i).GetComponentsInChildren<Text>()[0].text).ToArray();
            Assert.Equal(new[] { "Mia", "Jonas", "Priya", "You", "Tom", "Lena" }, names);
            Assert.Equal("3000", StandIn.Find("Rank4").GetComponentsInChildren<Text>()[1].text);
            // The player's own row is yellow and the others are white.
            Assert.Equal(Color.yellow, StandIn.Find("Rank4").GetComponentInChildren<Text>().color);
            Assert.Equal(Color.white, StandIn.Find("Rank3").GetComponentInChildren<Text>().color);
            // After one more second the score container is back, with the modified total.
            GameHarness.Frames(1f);
            Assert.NotNull(StandIn.Find("ScoreContainer"));
            Assert.Equal(score.ModifiedTotalScore.ToString(), StandIn.Find("TotalScore").GetComponent<Text>().text);

            StandIn.Tap("BackButton");
            GameHarness.Frames(0.1f);
        }

        [Fact]
        public void TheIntroShowsOnlyOnceAndExitingDuringTheCountdownEndsTheMinigame()
        {
            StartRunner(skipIntro: false);
            StandIn.Tap("ContinueButton");
            StandIn.Tap("ContinueButton");
            // One second into the countdown; Exit must end the minigame, not only close the menu.
            GameHarness.Frames(1f);
            StandIn.Tap("ExitButton");
            GameHarness.Frames(0.1f);
            Assert.NotNull(StandIn.Find("HUD"));
            Assert.Null(StandIn.Find("RunnerMenu"));
            Assert.Null(StandIn.Find("CountdownDialog"));
            Assert.Null(MinigameRuntimeManager.Current);
            Assert.False(Runner.IsInitialized);

            // Waits past the time the countdown would have ended, so a left-over countdown would
            // show up here.
            GameHarness.Frames(3f);
            Assert.True(StandIn.Tap("RunnerStart"));
            GameHarness.Frames(0.1f);
            // The intro was shown once already, so a second start skips it.
            Assert.Null(StandIn.Find("IntroDialog"));
            Assert.NotNull(StandIn.Find("CountdownDialog"));
            Assert.NotNull(StandIn.Find("RunnerMenu"));

            StandIn.Tap("ExitButton");
            GameHarness.Frames(0.1f);
        }
    }
}
