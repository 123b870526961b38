using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using elbeRo.Audio;
using elbeRo.Pooling;
using Explorers.Camera;
using Explorers.GameLogic;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Quests;
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Runner.Cells;
using Explorers.GameLogic.Runner.Cells.Behaviours;
using Explorers.GameLogic.World;
using UnityEngine;
using Xunit;
using static Explorers.Tests.RunnerTests;

namespace Explorers.Tests
{
    /// <summary>The rules the runner's jobs rest on: chain, snap-back, lane swaps, falls, damage, goals.</summary>
    public class RunnerRuleTests
    {
        /// <summary>A cell of a shipped segment, put into the level in place of the cell at the given coordinates.</summary>
        private static void PlaceCell(string segment, Coordinates from, Coordinates at)
        {
            // The cell is the segment asset's own, moved by setting its coordinates; only the
            // level's entry at that spot is overwritten.
            Cell cell = Resources.Load<RunnerSegment>("Runner/Segments/" + segment).GetCellMatrix().GetCell(from);
            cell.Coordinates = at;
            Runner.Level.Dictionary[at] = cell;
        }

        [Fact]
        public void SinglePositionRulesComeFirstThenRepeatingRulesElseARandomActiveSegmentOtherThanTheLast()
        {
            var chain = new RunnerChainLogicModule();
            // 40 draws cover several cycles of the repeating rule.
            List<string> names = Enumerable.Range(0, 40).Select(i => chain.GetNextSegment().name).ToList();
            Assert.Equal("Start", names[0]);
            Assert.Equal("Straight", names[1]);
            // From position 2 on, every position divisible by 4 (4, 8, ...) is CageCarrier by the
            // repeating rule.
            for (int i = 2; i < names.Count; i++)
            {
                // The rest are random: never Start, never the segment just drawn.
                if (i % 4 == 0)
                {
                    Assert.Equal("CageCarrier", names[i]);
                }
                else
                {
                    Assert.NotEqual("Start", names[i]);
                    Assert.NotEqual(names[i - 1], names[i]);
                }
            }
            // Every segment but Start turns up, so the random pick reaches each active one.
            Assert.Equal(new[] { "CageCarrier", "Enemies", "Obstacles", "Ramps", "Straight" }, names.Skip(2).Distinct().OrderBy(name => name));
            // Reset makes the single-position rules apply again from position 0.
            chain.Reset();
            Assert.Equal("Start", chain.GetNextSegment().name);
        }

        [Fact]
        public void SnapBackMovesCellsModelsPickupsAndAgentsByTheSameOffset()
        {
            StartRun("Enemies");
            // Row 23 is past the start segments, with the enemy on the level.
            DriveTo(23);
            AbstractRunnerAgent enemy = RunnerAgentContainer.Instance.GetComponentsInChildren<EnemyAgent>().Single();
            // Inactive objects and particle systems are left out; the player and enemy are the
            // last two entries.
            List<Transform> objects = LevelObjects().Where(t => t.gameObject.activeSelf && !t.GetComponent<ParticleSystem>()).Append(Player.Agent.transform).Append(enemy.transform).ToList();
            List<Vector3> before = objects.Select(t => t.position).ToList();

            Runner.SnapBack();
            // The offset is taken from the player, the second-to-last entry.
            Vector3 offset = Position - before[objects.Count - 2];
            // The shift is whole cells: with a cell depth of 2, z 47 gives (int)23.5 = 23 cells,
            // an offset of -46.
            Assert.Equal(-(int)(before[objects.Count - 2].z / GameSettings.CellSize.z) * GameSettings.CellSize.z, offset.z);
            for (int i = 0; i < objects.Count; i++)
            {
                Assert.Equal(before[i] + offset, objects[i].position);
            }
            // Dictionary keys and cell coordinates still agree, and each model sits at its cell.
            Assert.All(Runner.Level.Dictionary, pair => Assert.Equal(pair.Key, pair.Value.Coordinates));
            Assert.All(Runner.Level.Dictionary.Values.Where(cell => cell.Model), cell => Assert.Equal(cell.Coordinates.ToVector3(), cell.Model.transform.position));

            // Both vehicles drive on over the moved cells.
            GameHarness.Frames(0.5f);
            // Half a second later both vehicles are still driving at ground level on cells that
            // exist.
            Assert.Equal(VehicleStatus.Driving, enemy.Controller.VehicleStatus);
            Assert.Equal(0f, enemy.transform.position.y);
            Assert.NotNull(Runner.GetCell(enemy.transform.position));
            Assert.NotNull(Runner.GetCell(Position));
        }

        [Fact]
        public void LaneSwapsAreRefusedIntoOtherCurvesAndBlockedLanesAndDuringAForcedSwap()
        {
            StartRun("Obstacles");
            // A Ramps cell in the right lane at row 4 follows another curve, so swapping into it
            // is refused.
            PlaceCell("Ramps", new Coordinates(0, 0, 2), new Coordinates(1, 0, 4));
            DriveTo(4);
            StandIn.PressKey(KeyCode.D);
            GameHarness.Frames(0.4f);
            Assert.Equal(0f, Position.x);

            // Around row 22 Obstacles forces a swap to the left; D during it is ignored and x
            // stays at -2.
            DriveTo(22);
            GameHarness.Frames(0.05f);
            StandIn.PressKey(KeyCode.D);
            GameHarness.Frames(0.3f);
            Assert.Equal(-2f, Position.x);

            // A barrier the vehicle could not pass, then a blocker.
            DriveTo(30);
            // At row 30 the left lane holds a barrier the vehicle cannot pass, so A is refused.
            StandIn.PressKey(KeyCode.A);
            GameHarness.Frames(0.1f);
            Assert.Equal(0f, Position.x);
            // D at row 32 would move into a blocker; the swap is refused and the run goes on.
            DriveTo(32);
            StandIn.PressKey(KeyCode.D);
            DriveTo(33);
            Assert.Equal(0f, Position.x);
            Assert.True(Runner.IsRunActive);
        }

        [Fact]
        public void AVehicleOverAGapFallsLandsOnTheCellBelowAndADeathZoneStopsTheCamera()
        {
            StartRun("Obstacles");
            DriveTo(25);
            GameHarness.Frames(0.1f);
            StandIn.PressKey(KeyCode.D);
            // Capped at 60 frames, so a missing fall fails instead of hanging.
            for (int frame = 0; Player.VehicleStatus != VehicleStatus.Falling; frame++)
            {
                Assert.True(frame < 60);
                StandIn.Frame();
            }
            // The swap at row 25 leaves the vehicle over a gap at row 26; the camera still follows
            // while it falls.
            Assert.Equal(26, PlayerCell.Z);
            Assert.Equal(CameraStateFlag.Update, RunnerCameraController.Instance.Flag);

            DriveTo(28);
            Assert.Equal(VehicleStatus.Driving, Player.VehicleStatus);
            // It lands on the lower cell at y -1.
            Assert.Equal(-1f, Position.y);
            Assert.Contains("SetTrigger Land", Player.Agent.Animator.StandInLog);
            // A death zone there takes the camera over, so it stays still while frames pass.
            Assert.Equal(CameraStateFlag.ExternallyControlled, RunnerCameraController.Instance.Flag);
            Vector3 camera = RunnerCameraController.Instance.transform.position;
            GameHarness.Frames(0.2f);
            Assert.Equal(camera, RunnerCameraController.Instance.transform.position);
        }

        [Fact]
        public void BarriersWithoutBoostCostAHeartAtZeroHeartsOrOnABlockerThePlayerDiesAndTheBestScoreStays()
        {
            StartRun();
            LocalPlayer.Instance.Record.RunnerHighScore = 100000;
            // The Obstacles barrier (row 10) goes to row 3, and the blocker (right lane, row 12)
            // to row 5.
            PlaceCell("Obstacles", new Coordinates(0, 0, 10), new Coordinates(0, 0, 3));
            PlaceCell("Obstacles", new Coordinates(1, 0, 12), new Coordinates(0, 0, 5));
            DriveTo(4);
            // Hitting the barrier without boost costs one of three hearts.
            Assert.Equal(2, Player.Health);
            // Boosting does not pass the blocker: the run ends at row 5.
            StandIn.PressKey(KeyCode.W);
            DriveTo(5);
            GameHarness.Frames(0.1f);
            Assert.False(Runner.IsRunActive);
            // The run's score is below 100000, so the best score stays.
            Assert.Equal(100000, LocalPlayer.Instance.Record.RunnerHighScore);
            // The end of the boost does not bring the crashed vehicle back.
            float z = Position.z;
            // Waiting out the boost must not set the crashed vehicle driving again.
            GameHarness.Frames(GameSettings.BoostDuration);
            Assert.Equal(VehicleStatus.None, Player.VehicleStatus);
            Assert.Equal(z, Position.z);

            StartRun();
            // Three barriers in rows 3 to 5 take all three hearts; at zero the player dies.
            for (int row = 3; row <= 5; row++)
            {
                PlaceCell("Obstacles", new Coordinates(0, 0, 10), new Coordinates(0, 0, row));
            }
            DriveTo(5);
            GameHarness.Frames(0.1f);
            Assert.Equal(0, Player.Health);
            Assert.False(Runner.IsRunActive);
        }

        [Fact]
        public void ABlockerThatDoesNotKillInstantlyCostsAHeartAndABarrierWithoutAModelIsPassedAndCleanedUp()
        {
            StartRun();
            PlaceCell("Obstacles", new Coordinates(1, 0, 12), new Coordinates(0, 0, 5));
            BlockingCellBehaviour blocker = Runner.GetCell(new Coordinates(0, 0, 5)).GetBehaviour<BlockingCellBehaviour>();
            // With killsInstantly off through reflection, the blocker costs one heart (3 to 2) and
            // the run goes on.
            typeof(BlockingCellBehaviour).GetField("killsInstantly", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(blocker, false);
            DriveTo(6);
            Assert.Equal(2, Player.Health);

            // A barrier passed while boosting, with its model removed, must log no error and cost
            // no heart.
            PlaceCell("Obstacles", new Coordinates(0, 0, 10), new Coordinates(0, 0, 8));
            Cell barrier = Runner.GetCell(new Coordinates(0, 0, 8));
            barrier.Model = null;
            StandIn.PressKey(KeyCode.W);
            Assert.DoesNotContain("Error", GameHarness.Logged(() => DriveTo(9)));
            Assert.Equal(2, Player.Health);
            // Cleanup destroys the cell; Unity destroys at the end of the frame, so the check
            // follows one frame.
            barrier.FireOnCellCleanup();
            StandIn.Frame();
            Assert.False(barrier);
        }

        [Fact]
        public void ABoostAfterAFallAndALandingLastsItsWholeTime()
        {
            StartRun("Ramps");
            DriveTo(30);
            StandIn.PressKey(KeyCode.W);
            GameHarness.Frames(0.05f);
            // The end of the first boost, from its start; the fall and landing come before the
            // second boost.
            float firstEnd = Time.time + GameSettings.BoostDuration;
            DriveTo(31);
            Assert.Equal(VehicleStatus.Falling, Player.VehicleStatus);
            DriveTo(33);
            StandIn.PressKey(KeyCode.W);
            // 0.2 seconds past the first boost's end the second is still on, so it ran its whole
            // time.
            GameHarness.Frames(firstEnd + 0.2f - Time.time);
            Assert.Equal(VehicleStatus.Boosting, Player.VehicleStatus);
        }

        [Fact]
        public void APooledEnemyControllerShutsDownQuietlyAndSpawnsAgainWithFullHealthAndItsNewLane()
        {
            StartRun();
            EnemyVehicleSettings truck = Resources.Load<EnemyVehicleSettings>("Vehicles/EnemyTruck");
            // Ten rows ahead of the player, in the right lane.
            var enemy = new EnemyController(truck, new Coordinates(1, 0, PlayerCell.Z + 10), 0);
            // A boost still running when the enemy dies and goes back to the pool.
            enemy.Boost();
            enemy.ApplyDamage(truck.Health);
            GameHarness.Frames(0.6f);
            // ShutDown on the pooled controller, and the boost's end afterwards, must log no
            // error.
            ObjectPoolManager.ReturnObject(enemy);
            Assert.DoesNotContain("Error", GameHarness.Logged(() =>
            {
                enemy.ShutDown();
                GameHarness.Frames(GameSettings.BoostDuration);
            }));

            // Behind the player, on the second segment, which is always Straight.
            enemy.Spawn(truck, new Coordinates(-1, 0, 12));
            // Spawning again restores full health.
            Assert.Equal(truck.Health, enemy.Health);
            // From the left lane (-1) a right swap brings it to x 0, so the new lane is used.
            enemy.SwapLane(InputDirection.Right);
            GameHarness.Frames(0.4f);
            Assert.Equal(0f, enemy.Agent.transform.position.x);

            // Its vehicle gone, it fires the exit on its last cell once.
            Object.Destroy(enemy.Agent.gameObject);
            StandIn.Frame();
            // Counts exits for this enemy on every cell, subscribed after the agent is destroyed.
            int exits = 0;
            foreach (Cell cell in Runner.Level.Dictionary.Values)
            {
                cell.OnCellExit += controller => exits += controller == enemy ? 1 : 0;
            }
            // With no vehicle left, ShutDown still fires the exit once on its last cell.
            enemy.ShutDown();
            Assert.Equal(1, exits);
        }

        [Fact]
        public void ACageCarrierLeavesAloneTheAdjacencyEffectThatAnotherCarrierTookFromThePool()
        {
            StartRun();
            EnemyVehicleSettings carrier = Resources.Load<EnemyVehicleSettings>("Vehicles/EnemyCageCarrier");
            var first = new EnemyController(carrier, new Coordinates(1, 0, PlayerCell.Z + 10), 0);
            var second = new EnemyController(carrier, new Coordinates(-1, 0, PlayerCell.Z + 10), 0);
            var (a, b) = ((EnemyAgentCarryingCage)first.EnemyAgent, (EnemyAgentCarryingCage)second.EnemyAgent);
            // The effect ends itself (as when the cage is released) and the next carrier takes it.
            a.IsPlayerAgentAdjacent = true;
            AgentsAdjacentEffect effect = Object.FindObjectsOfType<AgentsAdjacentEffect>().Single(e => e.Enemy == a);
            effect.CleanUp();
            b.IsPlayerAgentAdjacent = true;
            // The first carrier's adjacency ending must not touch the effect the second one now
            // holds.
            a.IsPlayerAgentAdjacent = false;
            Assert.True(effect.gameObject.activeSelf);
            Assert.Same(b, effect.Enemy);

            // The first carrier's adjacency ends first, then it dies.
            b.IsPlayerAgentAdjacent = false;
            a.IsPlayerAgentAdjacent = true;
            a.IsPlayerAgentAdjacent = false;
            b.IsPlayerAgentAdjacent = true;
            first.Death();
            Assert.True(effect.gameObject.activeSelf);
            Assert.Same(b, effect.Enemy);
        }

        [Fact]
        public void TheDrivingSoundStartsOnceAndStopsWhenTheRunPauses()
        {
            StartRun();
            FieldInfo drivingSound = typeof(VehicleSettings).GetField("drivingSound", BindingFlags.NonPublic | BindingFlags.Instance);
            // A sound that does not loop: the collectible's pickup, half a second long.
            AudioObject sound = (AudioObject)typeof(Collectible).GetField("pickupSfx", BindingFlags.NonPublic | BindingFlags.Instance)
                .GetValue(Resources.Load<GameObject>("Prefabs/World/Collectible").GetComponent<Collectible>());
            // Counts only instances of this sound that are playing; 1 means it was started once.
            int Playing() => AudioManager.Instance.GetComponentsInChildren<AudioObjectComponent>().Count(s => s.IsPlaying && s.AudioObject == sound);
            // A half-second sound still plays 0.2 seconds after one start, so a second start would
            // show as 2.
            drivingSound.SetValue(Player.Settings, sound);
            try
            {
                GameHarness.Frames(0.2f);
                Assert.Equal(1, Playing());
                // Pausing stops it within 0.05 seconds.
                Runner.IsPaused = true;
                GameHarness.Frames(0.05f);
                Assert.Equal(0, Playing());
            }
            finally
            {
                // Restored in finally so the changed settings do not carry into later tests.
                drivingSound.SetValue(Player.Settings, null);
            }
        }

        [Fact]
        public void PickupGoalsCountOnlyTheirCurrencyAndCatchGoalsOnlyTheirDinosaurType()
        {
            GameHarness.Start();
            QuestController blueprints = QuestManager.StartQuest(Resources.Load<QuestSettings>("Quests/CollectBluePrints"));
            QuestController triceratops = QuestManager.StartQuest(Resources.Load<QuestSettings>("Quests/FreeTriceratops"));

            // Coins must not count toward the blueprint quest; blueprints must.
            QuestManager.ReportQuestProgress(QuestProgress.Create<PickupGoal>(1).AddParameter("currencyType", Currency.Coins));
            Assert.Equal(0, Progress(blueprints));
            QuestManager.ReportQuestProgress(QuestProgress.Create<PickupGoal>(1).AddParameter("currencyType", Currency.BluePrints));
            Assert.Equal(1, Progress(blueprints));

            // A Raptor must not count toward the Triceratops quest.
            QuestManager.ReportQuestProgress(QuestProgress.Create<CatchGoal>(1).AddParameter("dinosaurSettings", Resources.Load<DinosaurSettings>("Dinosaurs/Raptor")));
            Assert.Equal(0, Progress(triceratops));
            QuestManager.ReportQuestProgress(QuestProgress.Create<CatchGoal>(1).AddParameter("dinosaurSettings", Resources.Load<DinosaurSettings>("Dinosaurs/Triceratops")));
            Assert.Equal(1, Progress(triceratops));
            // A single Triceratops is enough to succeed this quest.
            Assert.True(triceratops.Record.GetIsSucceeded());
        }
    }
}
