using Explorers.Camera;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Runner.Cells;

namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// Specialized <see cref="AbstractRunnerController"/> for <see cref="PlayerAgent"/>.
    /// </summary>
    public class PlayerController : AbstractRunnerController
    {
        public PlayerController(PlayerVehicleSettings asset, Coordinates spawnCoordinates)
            : base(asset, spawnCoordinates, 0)
        {
        }

        /// <exception cref="System.InvalidCastException">
        /// System will throw if the <see cref="AbstractRunnerAgent"/> 
        /// is not a valid <see cref="PlayerAgent"/>.
        /// </exception>
        /// <returns>Accessor for underlying <see cref="PlayerAgent"/>.</returns>
        public PlayerAgent PlayerAgent
        {
            get { return (PlayerAgent) this.agent; }
        }

        public override void Spawn(
            VehicleSettings asset
            , Coordinates spawnCoordinates = default(Coordinates)
            , float cellOffset = 0)
        {
            base.Spawn(asset, spawnCoordinates, cellOffset);
            // The camera starts following only after the agent exists.
            RunnerCameraController.Instance.Flag = CameraStateFlag.Update;
        }

        public override void Death(System.Action onComplete = null)
        {
            base.Death(onComplete);
            // The player's death always ends the run, after the base death handling.
            RunnerManager.Instance.EndRun();
        }

        public override void SwapLane(InputDirection direction, bool lockSwap)
        {
            base.SwapLane(direction, lockSwap);
        }
    }
}
