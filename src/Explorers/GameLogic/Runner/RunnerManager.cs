/*
 * Runs the endless runner. Initialize creates the input and score modules, StartRun builds the
 * level if it is empty and spawns the player, and EndRun records a new high score. Segments come
 * from the chain logic module, are placed along z after the previous one, merged into the shared
 * level matrix, given pooled models and a biome, and queued; past MinPreLoadedSegments + 1 the
 * oldest is cleaned up. When the player passes SnapBackThreshold, SnapBack shifts the level, the
 * queued content, the agents and the camera by one grid offset. Reset tears all of this down.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Linq;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Singleton;
using elbeRo.Pooling;
using Explorers.Camera;
using Explorers.UI.Menus;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner
{
    public sealed class RunnerManager : AbstractSingleton<RunnerManager>
    {
        /// <summary>
        /// Gates TickInputModule and the catch-up loop in GenerateLevelSegmentsAhead.
        /// </summary>
        private bool isInitialized = false;
        private bool isRunActive = false;
        private CellMatrix level = new CellMatrix();
        private RunnerLevelQueue runnerLevelQueue = new RunnerLevelQueue();
        /// <summary>
        /// Grid origin of the newest segment; each segment advances it and SnapBack pulls it back.
        /// </summary>
        private Coordinates segmentOffset = default(Coordinates);
        /// <summary>
        /// Step between the previous and newest segment origins, also used as the segment length
        /// when deciding how far ahead to generate.
        /// </summary>
        private Coordinates lastSegmentOffset = default(Coordinates);
        private PlayerController playerController = null;
        /// <summary>
        /// Null until the first segment, which makes the first step just that segment's enter
        /// coordinates.
        /// </summary>
        private RunnerSegment latestSegment = null;
        private InputManager inputManager = null;
        /// <summary>
        /// Created once; Reset resets it rather than replacing it.
        /// </summary>
        private RunnerChainLogicModule chainLogicModule = new RunnerChainLogicModule();
        /// <summary>
        /// Null until Initialize, which replaces it on each call.
        /// </summary>
        private RunnerScoreModule scoreModule = null;
        private PlayerVehicleSettings currentVehicle = null;

        #region Properties
        public CellMatrix Level { get { return level; } set { level = value; } }
        public PlayerController PlayerController { get { return playerController; } }
        public bool IsInitialized { get { return isInitialized; } }
        public bool IsRunActive { get { return isRunActive; } }
        public RunnerScoreModule ScoreModule { get { return scoreModule; } }
        public bool IsPaused { get; set; }
        #endregion

        #region Lifecycle
        /// <summary>
        /// Must run before StartRun and EndRun, which use the score module. An existing input
        /// manager is kept, but Reset discards it, so the next Initialize builds a new one.
        /// </summary>
        public void Initialize()
        {
            isInitialized = true;

            if (inputManager == null)
            {
                inputManager = new InputManager();
                inputManager.Initialize();
            }
            scoreModule = new RunnerScoreModule();
        }

        /// <summary>
        /// Disposes the score module, so Initialize must have run first; the level, queue and
        /// player are left for Reset.
        /// </summary>
        public void ShutDown()
        {
            isInitialized = false;

            currentVehicle = null;
            scoreModule.Dispose();
        }

        public void StartRun(PlayerVehicleSettings playerVehicle)
        {
            currentVehicle = playerVehicle;
            isRunActive = true;
            // Each run starts at a speed modifier of 1, which IncreasePlayerSpeed then adds to.
            GameSettings.Instance.SpeedModifier = 1f;
            // Empty on a first start or after Reset; otherwise the existing level is reused and no
            // segments are generated.
            if (level.CellCount == 0)
            {
                this.GenerateLevelSegmentsAhead(GameSettings.MinPreLoadedSegments);
            }
            // Created after the level exists, so the spawn coordinates fall on generated cells. The
            // controller of a run started without Reset is shut down first.
            if (playerController != null)
            {
                playerController.ShutDown();
            }
            playerController = new PlayerController(playerVehicle, GameSettings.Instance.PlayerVehicleSpawnCoordinates);
        }

        public void EndRun()
        {
            isRunActive = false;
            // The bool from EnterScore is discarded; only the record update matters here.
            this.EnterScore(scoreModule.ModifiedTotalScore);
        }

        public void Reset()
        {
            // Count is read once into n because each CleanUpSegment dequeues; cleaning up one by
            // one returns models and biomes to the pool and fires cell cleanup before the
            // containers are cleared.
            for (int i = 0, n = runnerLevelQueue.Count; i < n; ++i)
            {
                CleanUpSegment();
            }
            segmentOffset = default(Coordinates);
            lastSegmentOffset = default(Coordinates);
            latestSegment = null;
            runnerLevelQueue.Clear();
            level.Clear();
            if (inputManager != null)
            {
                // The input manager is dropped, so input stops ticking until Initialize runs
                // again.
                inputManager.ShutDown();
                inputManager = null;
            }
            if (chainLogicModule != null)
            {
                chainLogicModule.Reset();
            }
            if (playerController != null)
            {
                playerController.ShutDown();
                playerController = null;
            }
        }
        #endregion
        
        #region Systems
        /// <summary>
        /// Ticks the input module to check for input changes each frame.
        /// </summary>
        public void TickInputModule()
        {
            // False after Reset until Initialize creates a new input manager.
            if (IsInitialized && inputManager != null)
            {
                inputManager.TickInputModule();
            }
        }
        
        public void IncreasePlayerSpeed(float delta)
        {
            // Additive: from the StartRun value of 1, two calls with 0.25 give 1.5.
            GameSettings.Instance.SpeedModifier += delta;

            RunnerMenu.Instance.PlaySpeedUpVFX();
        }
        #endregion
        
        #region Coordinates
        /// <summary>
        /// Get a Cell from the CellMatrix at the position of the given agent.
        /// </summary>
        /// <param name="agentPosition">The position of the agent to check (should be in world space).</param>
        /// <returns>A Cell from the CellMatrix on the same position as the given agent (or null if none found).</returns>
        public Cell GetCell(Vector3 agentPosition)
        {
            Coordinates agentCoordinates = PositionToCoordinates(agentPosition);
            return GetCell(agentCoordinates);
        }

        /// <summary>
        /// Get a Cell from the CellMatrix on the given agent coordinates.
        /// </summary>
        /// <param name="agentCoordinates">The coordinates of the agent to check.</param>
        /// <returns>A Cell from the CellMatrix on the same position as the given coordinates (or null if none found).</returns>
        public Cell GetCell(Coordinates agentCoordinates)
        {
            return level.GetCell(agentCoordinates);
        }

        /// <summary>
        /// Convert current position to coordinates.
        /// </summary>
        /// <param name="agentPosition">The position of the agent to check.</param>
        public Coordinates PositionToCoordinates(Vector3 agentPosition)
        {
            // The three axes round differently. x goes to the nearest cell and y floors, while z
            // is shifted by half a cell and floored, so a cell covers z from -0.5 to +0.5 cells
            // around its centre. With a cell size of 2, z = 2.9 gives 3.9 / 2, which floors to
            // 1.
            return new Coordinates(Mathf.RoundToInt(agentPosition.x / GameSettings.CellSize.x),
                                    Mathf.FloorToInt(agentPosition.y / GameSettings.CellSize.y),
                                    Mathf.FloorToInt((agentPosition.z + GameSettings.CellSize.z / 2) / GameSettings.CellSize.z));
        }
        #endregion

        #region LevelGeneration
        public void GenerateLevelSegmentsAhead(int count)
        {
            for (int i = 0; i < count; ++i)
            {
                GenerateLevelSegment();
            }
        }

        public void GenerateLevelSegmentsAhead()
        {
            // Generates until the newest origin is at least MinPreLoadedSegments - 2 steps ahead
            // of the player; with 5, a step of 20 and player z 10, it loops while segmentOffset.Z
            // < 70. Needs a player controller. The player is re-read each pass because a generated
            // segment can trigger SnapBack, which moves both the player and segmentOffset.
            Coordinates playerCoordinates = PositionToCoordinates(PlayerController.PlayerAgent.cachedTransform.position);
            while (isInitialized && segmentOffset.Z < playerCoordinates.Z + (GameSettings.MinPreLoadedSegments - 2) * lastSegmentOffset.Z)
            {
                GenerateLevelSegment();
                playerCoordinates = PositionToCoordinates(PlayerController.PlayerAgent.cachedTransform.position);
            }
        }

        private void GenerateLevelSegment()
        {
            // Get the next level segment and offset it
            RunnerSegment randomSegment = chainLogicModule.GetNextSegment();
            CellMatrix randomCellMatrix = randomSegment.GetCellMatrix();

            // Must run before latestSegment is updated, since the step is measured from the
            // previous segment's exit.
            UpdateLastSegmentOffset(randomSegment);

            segmentOffset += lastSegmentOffset;
            // The offset is accumulated before the translate, so the matrix lands at the new
            // origin.
            randomCellMatrix.Translate(segmentOffset, false);

            // The same matrix object is queued below, so CleanUpSegment can later remove it from
            // the level.
            level.Add(randomCellMatrix);
            
            // InstantiateModels replaces each cell's Model with its pooled instance, so the queue
            // holds the live objects that cleanup returns.
            runnerLevelQueue.Enqueue(randomCellMatrix, InstantiateModels(randomCellMatrix), InstantiateBiome(randomSegment));
            
            // Fired after the models are instanced, so cells already point at their live Model.
            FireOnCellSpawned(randomCellMatrix);
            latestSegment = randomSegment;
            
            // Clean up if we've got more loaded segments than necessary
            if (runnerLevelQueue.Count > GameSettings.MinPreLoadedSegments + 1)
            {
                // With MinPreLoadedSegments 5, the seventh enqueue drops the oldest segment and
                // leaves six.
                CleanUpSegment();
            }

            // No controller exists during StartRun's first generation, so no snap-back happens
            // then.
            if (PlayerController != null)
            {
                // The threshold is compared against grid z, not world z.
                if (PositionToCoordinates(PlayerController.PlayerAgent.cachedTransform.position).Z > GameSettings.SnapBackThreshold)
                {
                    SnapBack();
                }
            }
        }

        /// <summary>
        /// The next step is the previous exit + one cell forward + the new enter coordinates; an
        /// exit at z 9 and an enter at z 0 give a step of z 10.
        /// </summary>
        private void UpdateLastSegmentOffset(RunnerSegment randomSegment)
        {
            if (latestSegment != null)
            {
                lastSegmentOffset = latestSegment.ExitCoordinates + new Coordinates(0, 0, 1) + randomSegment.EnterCoordinates;
            }
            else
            {
                lastSegmentOffset = randomSegment.EnterCoordinates;
            }
        }

        /// <summary>
        /// Returns null when the segment has no biome, which the queue and CleanUpSegment both
        /// accept.
        /// </summary>
        private GameObject InstantiateBiome(RunnerSegment segment)
        {
            GameObject biome = segment.GetRandomBiome();

            if (biome != null)
            {
                return GameObjectPool.Instantiate(biome, RunnerLevelContainer.Instance.transform, segmentOffset.ToVector3());
            }

            return null;
        }

        private void FireOnCellSpawned(CellMatrix cellMatrix)
        {
            foreach (var cell in cellMatrix.Dictionary)
            {
                cell.Value.FireOnCellSpawned();
            }
        }

        private void FireOnCellCleanUp(CellMatrix cellMatrix)
        {
            foreach (var cell in cellMatrix.Dictionary)
            {
                cell.Value.FireOnCellCleanup();
            }
        }
        #endregion

        #region Score
        /// <summary>
        /// Strictly greater: an equal score leaves the record alone and returns false.
        /// </summary>
        private bool EnterScore(int score)
        {
            int previousMinHighScore = LocalPlayer.Instance.Record.RunnerHighScore;
            if (score > previousMinHighScore)
            {
                LocalPlayer.Instance.Record.RunnerHighScore = score;
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a new list each call, so the settings list is not reordered; fake scores 300 and
        /// 100 with a player best of 200 sort to 300, 200, 100. List.Sort is unstable, so tied
        /// entries can come back in any order.
        /// </summary>
        public List<GameSettings.LeaderBoardEntry> GetFilledLeaderBoard()
        {
            List<GameSettings.LeaderBoardEntry> filledLeaderBoard = new List<GameSettings.LeaderBoardEntry>(GameSettings.Instance.LeaderBoardFakeEntries);
            filledLeaderBoard.Add(new GameSettings.LeaderBoardEntry(GameSettings.Instance.LeaderBoardPlayerName, LocalPlayer.Instance.Record.RunnerHighScore));
            filledLeaderBoard.Sort((GameSettings.LeaderBoardEntry a, GameSettings.LeaderBoardEntry b) => b.score - a.score);

            return filledLeaderBoard;
        }
        #endregion

        #region Level Creation
        /// <summary>
        /// Every cell with a Model gets a pooled instance at its coordinates; the returned list is
        /// what CleanUpSegmentModels later returns to the pool.
        /// </summary>
        private List<GameObject> InstantiateModels(CellMatrix cellMatrix)
        {
            List<GameObject> instantiatedModels = new List<GameObject>();

            foreach (var cell in cellMatrix.Dictionary)
            {
                if (cell.Value.Model != null)
                {
                    var instance = GameObjectPool.Instantiate(cell.Value.Model, RunnerLevelContainer.Instance.transform, cell.Value.Coordinates.ToVector3());
                    cell.Value.Model = instance;

                    instantiatedModels.Add(instance);
                }
            }

            return instantiatedModels;
        }

        /// <summary>
        /// Takes the oldest segment: its models and biome go back to the pool, its cells get their
        /// cleanup event, and then its matrix leaves the level. Throws on an empty queue.
        /// </summary>
        private void CleanUpSegment()
        {
            CellMatrix cellMatrix;
            List<GameObject> models;
            GameObject biome;

            runnerLevelQueue.Dequeue(out cellMatrix, out models, out biome);
            CleanUpSegmentModels(models);
            

            if (biome != null)
            {
                GameObjectPool.ReturnToPool(biome);
            }

            FireOnCellCleanUp(cellMatrix);
            level.Remove(cellMatrix);
        }

        private void CleanUpSegmentModels(List<GameObject> removedModels)
        {
            for (int i = 0; i < removedModels.Count; ++i)
            {
                GameObjectPool.ReturnToPool(removedModels[i]);
            }
        }
        #endregion

        #region SnapBackOrigin
        /// <summary>
        /// Needs a player controller. The offset is minus the player's z in whole cells, truncated
        /// toward zero; with a cell size of 2 and player z 41 it is -20. Level, segmentOffset,
        /// queued content, agents and camera all move by this one offset, so their relative
        /// positions stay intact.
        /// </summary>
        public void SnapBack()
        {
            // Prepare for snapping back
            Coordinates gridOffset = new Coordinates(0, 0, -(int)(PlayerController.PlayerAgent.cachedTransform.position.z / GameSettings.CellSize.z));

            level.Translate(gridOffset, true);
            // Without this the next segment would be placed from the old origin, leaving a gap
            // ahead of the moved level.
            segmentOffset += gridOffset;
            runnerLevelQueue.SnapBack(gridOffset);

            SnapBackAgents(gridOffset);
        }


        /// <summary>
        /// Only agents under RunnerAgentContainer are moved; the camera gets the same offset as a
        /// world vector.
        /// </summary>
        private void SnapBackAgents(Coordinates gridOffset)
        {
            AbstractRunnerAgent[] allAgents = RunnerAgentContainer.Instance.GetComponentsInChildren<AbstractRunnerAgent>();
            for (int i = 0; i < allAgents.Length; ++i)
            {
                allAgents[i].transform.position += gridOffset.ToVector3();
            }

            RunnerCameraController.Instance.SnapBack(gridOffset.ToVector3());
        }
        #endregion
        /// <summary>
        /// Unlocked dinosaurs come first and the current vehicle's victory pose last;
        /// currentVehicle is set by StartRun and cleared by ShutDown.
        /// </summary>
        public List<GameObject> GetUnboxedCharacters()
        {
            List<GameObject> unboxedCharacters = new List<GameObject>();

            if (scoreModule != null && scoreModule.UnlockedDinosaurs.Count > 0)
            {
                unboxedCharacters.AddRange(scoreModule.UnlockedDinosaurs);
            }

            unboxedCharacters.Add(currentVehicle.VictoryPosePrefab);

            return unboxedCharacters;
        }
    }
}
