/*
 * Clicks through the tabs of the Main scene's debug console and checks what each button changes in
 * the player record, runner settings, quests and dinosaurs. Gui clicks each label and then runs
 * one frame, so one click takes effect before the next. Labels that repeat on a tab are told apart
 * with a #n suffix. StartRun gives a runner already past its intro and countdown.
 */
using System.Collections.Generic;
using System.Linq;
using Explorers.GameLogic;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Agents;
using Explorers.UI.Dialogs;
using UnityEngine;
using Xunit;

namespace Explorers.Tests
{
    /// <summary>Job 18: each tab of the debug console in Main and what its buttons do.</summary>
    public class ConsoleTests
    {
        private static PlayerRecord Record => LocalPlayer.Instance.Record;

        /// <summary>
        /// GetValueOrDefault yields 0 for a currency the record has never held, as after a reset.
        /// </summary>
        private static int Credits(Currency currency) => Record.Credits.GetValueOrDefault(currency);

        private static void Gui(params string[] labels)
        {
            foreach (string label in labels)
            {
                StandIn.ClickGui(label);
                StandIn.Frame();
            }
        }

        /// <summary>Main, the runner started past its intro and countdown.</summary>
        private static RunnerManager StartRun()
        {
            GameHarness.Start();
            // Marking the runner intro as shown skips it, and 4 seconds of frames outlast the
            // countdown before play.
            Record.ShownTutorialIntros = IntroDialog.IntroDialogType.RunnerIntro;
            StandIn.Tap("RunnerStart");
            GameHarness.Frames(4f);
            return RunnerManager.Instance;
        }

        [Fact]
        public void BaseTab_UpgradesBase_AddsEachCurrency()
        {
            GameHarness.Start();
            int level = BaseUpgradeManager.Instance.GetBaseLevel();
            // Upgrade Base is clicked while the new player holds no currency and still raises the
            // level by one. The three Add 1000 buttons then give coins, blueprints and glowing
            // fruits.
            Gui("Base", "Upgrade Base", "Add 1000", "Add 1000#2", "Add 1000#3");
            Assert.Equal(level + 1, BaseUpgradeManager.Instance.GetBaseLevel());
            Assert.Equal((1000, 1000, 1000), (Credits(Currency.Coins), Credits(Currency.BluePrints), Credits(Currency.GlowingFruits)));
            Assert.Contains("label: Coins: 1000", StandIn.Screen());
        }

        [Fact]
        public void RunnerTab_SnapsBack_ChangesLivesSpeedLaneSwapGesturesGravity()
        {
            RunnerManager runner = StartRun();
            // The gesture thresholds are static fields that outlive the scene, so they are saved
            // here and restored in finally for later tests.
            float distance = GestureInputModule.gestureMinimumDistance, variance = GestureInputModule.gestureAllowedVariance;
            try
            {
                Gui("Runner");
                GameSettings settings = GameSettings.Instance;
                (float speed, float swap, float gravity) = (settings.RunnerSpeed, settings.SwapLaneDuration, settings.Gravity);
                int health = runner.PlayerController.Health;
                Assert.True(runner.PlayerController.PlayerAgent.transform.position.z > GameSettings.CellSize.z);

                // The life buttons carry the current health in their label. Snapback must move the
                // player back behind the first cell's depth.
                Gui("Snapback", "-Life " + health);
                Assert.True(runner.PlayerController.PlayerAgent.transform.position.z < GameSettings.CellSize.z);
                Assert.Equal(health - 1, runner.PlayerController.Health);
                // After the restored life, the five clicks must together raise the speed, add 0.05
                // to the lane-swap time, lower the gesture distance by 10, raise the allowed
                // variance by 10 and lower gravity by 0.01.
                Gui("+Life " + (health - 1), "+", "+#2", "-#3", "+#4", "-#5");
                Assert.Equal(health, runner.PlayerController.Health);
                Assert.True(settings.RunnerSpeed > speed);
                Assert.Equal(swap + 0.05f, settings.SwapLaneDuration, 4);
                Assert.Equal((distance - 10f, variance + 10f), (GestureInputModule.gestureMinimumDistance, GestureInputModule.gestureAllowedVariance));
                Assert.Equal(gravity - 0.01f, settings.Gravity, 4);
            }
            finally
            {
                (GestureInputModule.gestureMinimumDistance, GestureInputModule.gestureAllowedVariance) = (distance, variance);
            }
        }

        [Fact]
        public void QuestsTab_IsEmptyOutsideARun_StartsRandomQuest_FinishSucceedsAllGoalsAndTheNextQuestStarts()
        {
            GameHarness.Start();
            Gui("Quests");
            // Outside a run the Quests tab offers no Start Random Quest button.
            Assert.DoesNotContain("button: Start Random Quest", StandIn.Screen());

            RunnerManager runner = StartRun();
            QuestController first = runner.ScoreModule.ActiveQuest;
            Gui("Quests", "Start Random Quest");
            QuestController quest = runner.ScoreModule.ActiveQuest;
            Assert.NotSame(first, quest);
            int score = runner.ScoreModule.TotalScore;

            // Finish must mark every goal succeeded, put the quest first among finished quests,
            // start another, and add the MissionCompleted reward to the score.
            Gui("Finish");
            Assert.True(quest.Record.GetIsSucceeded());
            Assert.Same(quest, runner.ScoreModule.GetFinishedQuestAt(0));
            Assert.NotSame(quest, runner.ScoreModule.ActiveQuest);
            Assert.Equal(score + GameSettings.Instance.GetScoreEventReward(ScoreEventType.MissionCompleted), runner.ScoreModule.TotalScore);
            Assert.Contains("label: " + quest.Record.GetLocalizedDescription(), StandIn.Screen());
        }

        [Fact]
        public void PlayerTab_AddsAndRemovesCurrencies_DeletesSaveAndPrefsForGood()
        {
            GameHarness.Start();
            // Traced: 100 + 100 − 100 = 100 coins, 1 blueprint, and 1 − 1 = 0 fruits.
            Gui("Player", "Add 100 Coins", "Add 100 Coins", "Remove 100 Coins", "Add 1 Blue Prints", "Add 1 Glowing Fruits", "Remove 1 Glowing Fruits");
            Assert.Equal((100, 1, 0), (Credits(Currency.Coins), Credits(Currency.BluePrints), Credits(Currency.GlowingFruits)));

            // Each delete button must leave no PlayerRecord key even after a fresh Add click.
            // Delete Player Data also removes the unrelated Other key.
            Gui("Reset Game");
            Assert.False(PlayerPrefs.HasKey("PlayerRecord"));
            Gui("Add 100 Coins", "Delete Local Save Game");
            Assert.False(PlayerPrefs.HasKey("PlayerRecord"));
            PlayerPrefs.SetString("Other", "x");
            Gui("Add 100 Coins", "Delete Player Data");
            Assert.False(PlayerPrefs.HasKey("PlayerRecord") || PlayerPrefs.HasKey("Other"));

            // Empty credits after the reload show the deletions were not undone by a later save.
            GameHarness.Restart();
            Assert.Empty(Record.Credits);
        }

        [Fact]
        public void DinosaursTab_SpawnsAndKillsDinosaurs()
        {
            GameHarness.Start();
            int count = Record.Dinosaurs.Count();
            // Spawn#2 must append a Raptor. The 0.5 seconds give its model time to appear.
            Gui("Dinosaurs", "Spawn#2");
            GameHarness.Frames(0.5f);
            DinosaurRecord raptor = Record.Dinosaurs.Last();
            Assert.Equal((count + 1, "Raptor"), (Record.Dinosaurs.Count(), raptor.Settings.name));
            GameObject model = raptor.Agent.gameObject;
            Assert.True(model.activeInHierarchy);

            // The new dinosaur's Kill button is numbered count + 1. Killing it removes the record
            // and deactivates its model.
            Gui("Kill#" + (count + 1));
            StandIn.Frame();
            Assert.Equal(count, Record.Dinosaurs.Count());
            Assert.False(model.activeSelf);
        }
    }
}
