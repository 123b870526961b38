/*
 * Drives one enemy agent. When the spawned agent carries a cage, it fills the cage with a random
 * dinosaur the local player has unlocked. Its Death passes ShutDown as the completion, so the
 * controller shuts itself down after the base death handling.
 */
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Runner.Cells;
using elbeRo.Pooling;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// Specialized <see cref="AbstractRunnerController"/> for <see cref="EnemyAgent"/>.
    /// </summary>
    public class EnemyController : AbstractRunnerController
    {
        public EnemyController(EnemyVehicleSettings asset, Coordinates spawnCoordinates, float cellOffset)
            : base(asset, spawnCoordinates, cellOffset)
        {
            // This check uses agent right after the base constructor, so the base constructor has
            // already created the agent.
            if (this.agent is EnemyAgentCarryingCage)
            {
                FillCageWithRandomDinoSettings();
            }
        }

        /// <summary>
        /// Accessor property for underlying agent.
        /// </summary>
        public EnemyAgent EnemyAgent
        {
            get { return (EnemyAgent) this.agent; }
        }

        private void FillCageWithRandomDinoSettings()
        {
            DinosaurSettings dinoSettings=null;
            using (CachedList<DinosaurSettings> possibleDinoSettings=CachedList<DinosaurSettings>.Get())
            {
                // Collects every dinosaur that the local player's record marks as unlocked.
                DinosaurDatabase.FindAllDinosaurs(
                   possibleDinoSettings
                , delegate  (DinosaurSettings dinosaur)
                {
                    return LocalPlayer.Instance.Record.DinosaurSettingsRuntimeDatabase.IsUnlocked(dinosaur);
                });

                if (possibleDinoSettings.Count > 0)
                {
                    // Random.Range with int arguments excludes the upper bound, so the index runs
                    // from 0 to Count − 1. If no dinosaur is unlocked, DinoBeingCarried is left
                    // unchanged.
                    dinoSettings = possibleDinoSettings[UnityEngine.Random.Range(0, possibleDinoSettings.Count)];
                }
            }

            if (dinoSettings != null)
            {
                Debug.Log("Cage contains Dino " + dinoSettings);
                (this.agent as EnemyAgentCarryingCage).DinoBeingCarried = dinoSettings;
            }
        }

        public override void Death(System.Action onComplete = null)
        {
            // The caller's onComplete is not used. ShutDown is always passed as the completion.
            base.Death(ShutDown);
        }
    }
}
