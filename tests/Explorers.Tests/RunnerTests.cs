using System;
using System.Collections.Generic;
using System.Linq;
using elbeRo.Audio;
using Explorers.GameLogic;
using Explorers.GameLogic.BaseUpgrades;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.Runner.Cells;
using Explorers.GameLogic.Runner.Pickups;
using Explorers.UI;
using Exploreres.UI.Shared;
using Explorers.UI.Dialogs;
using Explorers.UI.Menus;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Random = UnityEngine.Random;

namespace Explorers.Tests
{
    /// <summary>Jobs 3 to 9: the runner's gameplay, played through scene Main.</summary>
    public class RunnerTests
    {
        internal static RunnerManager Runner => RunnerManager.Instance;
        internal static PlayerController Player => Runner.PlayerController;
        internal static Vector3 Position => Player.Agent.transform.position;
        /// <summary>
        /// The lane (X) and row (Z) under the player.
        /// </summary>
        internal static Coordinates PlayerCell => Runner.PositionToCoordinates(Position);

        /// <summary>
        /// Starts Main and the runner as its flow does (tap RunnerStart, intro already seen), on the
        /// first seed whose third segment, the first random one at row 20, has the given name; then
        /// runs the countdown unless told not to.
        /// </summary>
        internal static void StartRun(string thirdSegment = null, bool countdown = true, Action setup = null)
        {
            // Tries seeds from 1, restarting the game each time, and fails after 59.
            for (int seed = 1; ; seed++)
            {
                Assert.True(seed < 60, "no seed starts with " + thirdSegment);
                GameHarness.Start();
                // Setup runs before the seed, so its random draws do not shift the segments.
                setup?.Invoke();
                Random.InitState(seed);
                LocalPlayer.Instance.Record.ShownTutorialIntros = IntroDialog.IntroDialogType.RunnerIntro;
                Assert.True(StandIn.Tap("RunnerStart"));
                GameHarness.Frames(0.1f);
                // Only row 20 is checked; with no name the first seed is taken.
                if (thirdSegment == null || SegmentAt(20) == thirdSegment)
                {
                    break;
                }
            }
            if (countdown)
            {
                // 3.5 seconds passes the three-second countdown.
                GameHarness.Frames(3.5f);
            }
        }

        /// <summary>The name of the segment (cell prefab) of the middle lane's cell in that row.</summary>
        internal static string SegmentAt(int row) => Runner.Level.GetCell(new Coordinates(0, 0, row))?.Parent.name;

        internal static void DriveTo(int row)
        {
            // Advances frame by frame; the 1500-frame cap and the active-run check fail fast
            // instead of hanging.
            for (int frame = 0; PlayerCell.Z < row; frame++)
            {
                Assert.True(frame < 1500 && Runner.IsRunActive, "the player did not reach row " + row);
                StandIn.Frame();
            }
        }

        /// <summary>
        /// Direct children of the level container only.
        /// </summary>
        internal static List<Transform> LevelObjects() =>
            RunnerLevelContainer.Instance.GetComponentsInChildren<Transform>().Where(t => t.parent == RunnerLevelContainer.Instance.transform).ToList();

        private static int Biomes() => LevelObjects().Count(t => t.name == "Jungle(Clone)" || t.name == "Volcano(Clone)");

        /// <summary>The numbers shown by the tap prompts (those over the base show none).</summary>
        private static string[] Prompts() =>
            StandIn.Find("InteractionPromptContainer").GetComponentsInChildren<Text>().Where(text => text.enabled).Select(text => text.text).ToArray();

        private static int Credits(Currency currency) => LocalPlayer.Instance.Record.Credits.GetValueOrDefault(currency);

        /// <summary>
        /// -1 when the quest has no record for its first goal.
        /// </summary>
        internal static int Progress(QuestController quest) =>
            quest.Record.TryGetGoalRecord(quest.Record.Settings.Goals[0], out var goal) ? goal.Progress : -1;

        [Fact]
        public void TheLevelFollowsTheChainRulesStaysAheadDropsOldSegmentsAndSnapsBack()
        {
            StartRun();
            // Start holds CoinRow, which holds Coin: the nested coin cells spawned their pickups.
            Assert.Equal("Coin", Runner.GetCell(new Coordinates(0, 0, 5)).Parent.name);
            // The coin of row 5 sits at z 10, so cells are 2 deep; pickups sit 0.5 above the road.
            Assert.Contains(LevelObjects(), t => t.name == "Coin(Clone)" && t.position == new Vector3(0, 0.5f, 10));
            Assert.Contains(LevelObjects(), t => t.name == "RoadStraight(Clone)" && t.position == Vector3.zero);
            // The level starts with three biome pieces.
            Assert.Equal(3, Biomes());

            float lastZ = Position.z;
            // Loops until z drops by more than 10, which only a snap-back does.
            while (Position.z >= lastZ - 10)
            {
                lastZ = Position.z;
                // Health topped up each frame so no obstacle ends the run before the snap-back.
                Player.AddHealth(3);
                StandIn.Frame();
                Assert.True(Runner.IsRunActive && Time.time < 120);
                // Old segments are dropped: never more than MinPreLoadedSegments + 1 biome pieces.
                Assert.True(Biomes() <= GameSettings.MinPreLoadedSegments + 1);
                // The level always reaches at least 8 rows past the player.
                Assert.True(Runner.Level.Dictionary.Keys.Max(c => c.Z) >= PlayerCell.Z + 8);
            }

            // Snapped back past the threshold: the player is near the origin and the start is gone.
            Assert.True(lastZ / GameSettings.CellSize.z > GameSettings.SnapBackThreshold);
            Assert.InRange(Position.z, 0, 2 * GameSettings.CellSize.z);
            Assert.DoesNotContain(Runner.Level.Dictionary.Values, cell => cell.Parent.name == "Start");
        }

        [Fact]
        public void TheVehicleDrivesFollowsRampsFallsLandsCountsMetresAndDiesBelowTheTrack()
        {
            StartRun("Ramps");
            LocalPlayer.Instance.Record.RunnerHighScore = 1;
            float z = Position.z;
            GameHarness.Frames(1f);
            // 50 fixed steps a second at RunnerSpeed 0.2.
            Assert.InRange(Position.z - z, 9.5f, 10.5f);
            // The distance score is whole metres of z, at most one behind.
            Assert.InRange(Runner.ScoreModule.GetScore(ScoreEventType.Distance), (int)Position.z - 1, (int)Position.z);

            DriveTo(23);
            // Ramps carry the vehicle up to y 1 by row 23, and back to 0 by row 26.
            Assert.Equal(1f, Position.y, 3);
            DriveTo(26);
            Assert.Equal(0f, Position.y, 3);
            float top = 0;
            // A small hop between rows 26 and 28 peaks between 0.2 and 0.25.
            while (PlayerCell.Z < 28)
            {
                top = Mathf.Max(top, Position.y);
                StandIn.Frame();
            }
            Assert.InRange(top, 0.2f, 0.25f);
            DriveTo(30);
            Assert.Equal(1f, Position.y, 3);
            DriveTo(31);
            Assert.Equal(VehicleStatus.Falling, Player.VehicleStatus);
            DriveTo(33);
            Assert.Equal(VehicleStatus.Driving, Player.VehicleStatus);
            Assert.Equal(0f, Position.y, 3);

            // Two right swaps from the middle take the vehicle off the track; below y -15 the run
            // has ended.
            StandIn.PressKey(KeyCode.D);
            GameHarness.Frames(0.1f);
            StandIn.PressKey(KeyCode.D);
            GameHarness.Frames(3f);
            Assert.False(Runner.IsRunActive);
            Assert.Equal(VehicleStatus.None, Player.VehicleStatus);
            Assert.True(Position.y < -15);
            // The crash trigger is set exactly once.
            Assert.Single(Player.Agent.Animator.StandInLog, "SetTrigger Crash");
            // A best score of 1 is replaced by the run's modified total.
            Assert.Equal(Runner.ScoreModule.ModifiedTotalScore, LocalPlayer.Instance.Record.RunnerHighScore);
        }

        [Fact]
        public void KeysAndSwipesBoostAndSwapLanesButNothingWhilePaused()
        {
            // No countdown run: D pressed while paused must not move the vehicle.
            StartRun("Ramps", countdown: false);
            GameHarness.Frames(1f);
            Assert.True(Runner.IsPaused);
            StandIn.PressKey(KeyCode.D);
            GameHarness.Frames(2.5f);
            // 1 + 2.5 seconds ends the countdown; lanes are 2 apart, so x 0 shows the swap was
            // dropped.
            Assert.False(Runner.IsPaused);
            Assert.Equal(0f, Position.x);

            StandIn.PressKey(KeyCode.W);
            GameHarness.Frames(0.1f);
            float boostEnd = Time.time + GameSettings.BoostDuration;
            Assert.Equal(VehicleStatus.Boosting, Player.VehicleStatus);
            StandIn.PressKey(KeyCode.A);
            GameHarness.Frames(0.4f);
            Assert.Equal(-2f, Position.x);
            StandIn.PressKey(KeyCode.RightArrow);
            GameHarness.Frames(0.4f);
            Assert.Equal(0f, Position.x);
            // A swipe 300 pixels right swaps right, like D or the right arrow.
            StandIn.Swipe(new Vector2(500, 500), new Vector2(300, 0));
            GameHarness.Frames(0.4f);
            Assert.Equal(2f, Position.x);
            StandIn.PressKey(KeyCode.LeftArrow);
            GameHarness.Frames(0.4f);
            Assert.Equal(0f, Position.x);
            Assert.Equal(VehicleStatus.Boosting, Player.VehicleStatus);
            // Waiting until the end taken at the boost's start ends it; swaps did not lengthen it.
            GameHarness.Frames(boostEnd - Time.time);
            Assert.Equal(VehicleStatus.Driving, Player.VehicleStatus);

            // A swipe up boosts at once, with no frame in between.
            StandIn.Swipe(new Vector2(500, 500), new Vector2(0, 300));
            Assert.Equal(VehicleStatus.Boosting, Player.VehicleStatus);
            StandIn.Swipe(new Vector2(500, 500), new Vector2(-300, 0));
            GameHarness.Frames(0.4f);
            Assert.Equal(-2f, Position.x);
            GameHarness.Frames(GameSettings.BoostDuration);
            // The up arrow boosts again once the last boost is over.
            StandIn.PressKey(KeyCode.UpArrow);
            GameHarness.Frames(0.1f);
            Assert.Equal(VehicleStatus.Boosting, Player.VehicleStatus);
        }

        [Fact]
        public void CellBehavioursActOnTheirEvents()
        {
            StartRun("Obstacles");
            // Spawned: the dust effect on the Straight's entry and the sign waving.
            Transform dust = LevelObjects().Single(t => t.name == "RoadStraight(Clone)" && t.position.z == 16).Find("Dust(Clone)");
            Assert.NotNull(dust);
            Animator sign = LevelObjects().Single(t => t.name == "Sign(Clone)" && t.position == new Vector3(-2, 0, 20)).GetComponent<Animator>();
            Assert.Contains("SetTrigger Wave", sign.StandInLog);

            DriveTo(9);
            GameHarness.Frames(0.05f);
            Assert.Contains(AudioManager.Instance.GetComponentsInChildren<AudioObjectComponent>(true), sound => sound.name == "Sfx_Horn");
            DriveTo(18);
            GameHarness.Frames(0.1f);
            // After row 18 the speed modifier is 1.05 and the particles play.
            Assert.Equal(1.05f, GameSettings.Instance.SpeedModifier, 3);
            Assert.True(StandIn.Find("Particles").GetComponent<ParticleSystem>().isPlaying);

            // Obstacles: forced swaps to the left lane and back, a boost, and the barrier passed
            // while boosting.
            DriveTo(23);
            // Obstacles forces the left lane by row 23 and the middle again by row 25.
            Assert.Equal(-1, PlayerCell.X);
            DriveTo(25);
            Assert.Equal(0, PlayerCell.X);
            DriveTo(29);
            Assert.Equal(VehicleStatus.Boosting, Player.VehicleStatus);
            DriveTo(31);
            Assert.Equal(3, Player.Health);
            // Row 30 (z 60) holds the barrier; broken while boosting, it costs no heart.
            Assert.Contains(LevelObjects(), t => t.name == "Barrier(Clone)" && t.position.z == 60 && t.GetComponent<Animator>().StandInLog.Contains("SetTrigger Break"));
            Assert.True(Runner.IsRunActive);
        }

        [Fact]
        public void PickupsAndCratesScoreAndBecomeModifiedCreditsWhenTheScoreIsCleared()
        {
            StartRun("Obstacles", setup: () =>
            {
                // Two upgrades from level 1 put the base at level 3.
                BaseUpgradeManager.Instance.UpgradeBase();
                BaseUpgradeManager.Instance.UpgradeBase();
            });
            QuestController coins = QuestManager.StartQuest(Resources.Load<QuestSettings>("Quests/CollectCoins"));
            QuestController crates = QuestManager.StartQuest(Resources.Load<QuestSettings>("Quests/SmashCrates"));

            DriveTo(4);
            Assert.Equal(1, Runner.ScoreModule.Pickups[Currency.Coins]);
            // One coin scores 10, and its popup shows 10.
            Assert.Equal(10, Runner.ScoreModule.GetScore(ScoreEventType.CoinCollected));
            Assert.Equal("10", StandIn.Find("ScorePopup(Clone)").GetComponentInChildren<Text>().text);
            DriveTo(33);
            Assert.Equal(9, Runner.ScoreModule.Pickups[Currency.Coins]);
            Assert.Equal(9, Progress(coins));
            Assert.Equal(25, Runner.ScoreModule.GetScore(ScoreEventType.Destructible));
            Assert.Equal(1, Progress(crates));

            // Level 3 of the base adds 25% to coins: 9 coins become 11 credits.
            int credits = Credits(Currency.Coins);
            StandIn.Tap("ExitButton");
            GameHarness.Frames(0.1f);
            // 9 × 1.25 = 11.25, paid as 11 credits.
            Assert.Equal(credits + 11, Credits(Currency.Coins));
        }

        [Fact]
        public void PickupPopupsStartWhereThePickupAppearsOnScreen()
        {
            StartRun();
            Pickup[] pickups = LevelObjects().SelectMany(t => t.GetComponentsInChildren<Pickup>()).OrderBy(p => p.transform.position.x).ToArray();
            Assert.True(PopupStart(pickups.First()).x < PopupStart(pickups.Last()).x);
        }

        /// <summary>Where the score popup of the pickup starts: on the popup layer, where the pickup appears on screen.</summary>
        private static Vector3 PopupStart(Pickup pickup)
        {
            // Popups already shown, so the one made by the tracked pickup can be told apart.
            List<ScorePopup> shown = ScreenPopups.Instance.GetComponentsInChildren<ScorePopup>().ToList();
            // Tracking the pickup directly adds its score and shows its popup.
            Runner.ScoreModule.TrackPickup(pickup);
            Vector3 start = ScreenPopups.Instance.GetComponentsInChildren<ScorePopup>().Single(popup => !shown.Contains(popup)).transform.position;
            AssertAtScreenPoint(pickup.transform, ScreenPopups.Instance.transform, start);
            return start;
        }

        /// <summary>
        /// The point is where the object appears on screen, on a 1920×1080 UI layer and kept inside it,
        /// within tolerance units.
        /// </summary>
        private static void AssertAtScreenPoint(Transform target, Transform layer, Vector3 point, float tolerance = 0.01f)
        {
            Vector3 viewport = UnityEngine.Camera.main.WorldToViewportPoint(target.position);
            // The viewport (0 to 1) maps onto a 1920×1080 layer centred on its origin: x 0.75
            // gives 480. Clamping keeps off-screen points on the edge.
            Vector3 expected = layer.TransformPoint(new Vector3((Mathf.Clamp01(viewport.x) - 0.5f) * 1920f, (Mathf.Clamp01(viewport.y) - 0.5f) * 1080f, 0f));
            Assert.True(Vector3.Distance(expected, point) < tolerance, expected + " " + point);
        }

        [Fact]
        public void EnemiesDealDamageAndTappedCagesFreeTheirDinosaur()
        {
            StartRun("Enemies");
            QuestController catchQuest = QuestManager.StartQuest(Resources.Load<QuestSettings>("Quests/FreeDinosaurs"));
            DriveTo(26);
            Assert.Equal(2, Player.Health);
            Assert.False(StandIn.Find("Heart3").GetComponent<Image>().enabled);

            EnemyAgentCarryingCage cage = null;
            // Up to 1200 frames for a cage carrier to come alongside the player.
            for (int frame = 0; !(cage && cage.IsPlayerAgentAdjacent); frame++)
            {
                Assert.True(frame < 1200 && Runner.IsRunActive);
                StandIn.Frame();
                cage = RunnerAgentContainer.Instance.GetComponentInChildren<EnemyAgentCarryingCage>();
            }
            // The cage needs five taps; the prompt counts down what is left.
            Assert.Equal(new[] { "5" }, Prompts());
            Assert.NotNull(StandIn.Find("Sparks(Clone)"));
            Transform prompts = StandIn.Find("InteractionPromptContainer").transform;
            Transform attachment = cage.transform.Find("IconAttachment");
            // The prompt trails the carrier by a frame, hence the tolerance of 20.
            for (int tap = 1; tap <= 4; tap++)
            {
                // The carrier moves on in the frame after its prompt followed it, so the prompt trails it by one frame.
                AssertAtScreenPoint(attachment, prompts, prompts.GetComponentsInChildren<InteractionIconPrompt>().Single(prompt => prompt.GetComponentInChildren<Text>().enabled).transform.position, 20f);
                Assert.True(StandIn.Tap(cage.name));
                GameHarness.Frames(0.2f);
                Assert.Equal(new[] { (5 - tap).ToString() }, Prompts());
                // Chain3 goes with the second tap, Chain1 by the fourth.
                Assert.Equal(tap < 2, StandIn.Find("Chain3") != null);
            }
            Assert.Null(StandIn.Find("Chain1"));
            Assert.NotNull(StandIn.Find("Cage"));
            // The fifth tap releases the cage: no prompt or sparks, and the dinosaur is added to
            // the record.
            StandIn.Tap(cage.name);
            GameHarness.Frames(0.2f);
            Assert.True(cage.IsCageReleased);
            Assert.Empty(Prompts());
            Assert.Null(StandIn.Find("Sparks(Clone)"));
            Assert.Contains(LocalPlayer.Instance.Record.Dinosaurs, dinosaur => dinosaur.Settings == cage.DinoBeingCarried);
            // A freed dinosaur scores 500 and counts toward the catch quest.
            Assert.Equal(500, Runner.ScoreModule.GetScore(ScoreEventType.DinosaurUnlocked));
            Assert.Equal(1, Progress(catchQuest));
            // It flees at twice the speed.
            float ahead = cage.transform.position.z - Position.z;
            GameHarness.Frames(0.4f);
            // At 10 units a second the player moves 4 in 0.4 seconds; twice that speed gains about
            // 4 more.
            Assert.InRange(cage.transform.position.z - Position.z - ahead, 3f, 6f);
        }

        [Fact]
        public void TheQuestShowsItsDescriptionTakesProgressAndOnSuccessPaysAndMovesOn()
        {
            StartRun();
            // Every other quest is made to run, so the random pick can only be DriveDistance.
            var others = new List<QuestSettings>();
            QuestDatabase.FindAllQuests(others, quest => quest.name != "DriveDistance");
            List<QuestController> running = others.Select(QuestManager.StartQuest).ToList();
            Runner.ScoreModule.StartRandomQuest();
            running.ForEach(quest => QuestManager.RemoveQuest(quest));
            QuestController quest = Runner.ScoreModule.ActiveQuest;
            Assert.Equal("DriveDistance", quest.Record.Settings.name);
            GameHarness.Frames(1f);
            int progress = Progress(quest);
            Assert.True(progress > 5);
            Assert.Contains("text: Drive 300 metres", StandIn.Screen());
            Assert.Contains("text: " + progress + "/300", StandIn.Screen());
            // Even after a forced refresh and half a second, the description is still shown.
            StandIn.Find("RunnerQuestDisplay(Clone)").GetComponent<RunnerQuestDisplay>().UpdateView();
            GameHarness.Frames(0.5f);
            Assert.Contains("text: Drive 300 metres", StandIn.Screen());

            int coins = Credits(Currency.Coins);
            // Tracking the rest of the 300 metres completes the quest: 250 score, 50 coins, and a
            // new quest.
            Runner.ScoreModule.TrackDistance(300 - progress);
            GameHarness.Frames(0.1f);
            Assert.Equal(250, Runner.ScoreModule.GetScore(ScoreEventType.MissionCompleted));
            Assert.Equal(coins + 50, Credits(Currency.Coins));
            Assert.Equal(1, Runner.ScoreModule.NumFinishedQuests);
            Assert.NotNull(Runner.ScoreModule.ActiveQuest);
            Assert.NotSame(quest, Runner.ScoreModule.ActiveQuest);
            Assert.Contains("text: " + Runner.ScoreModule.ActiveQuest.Record.GetLocalizedDescription(), StandIn.Screen());
        }
    }
}
