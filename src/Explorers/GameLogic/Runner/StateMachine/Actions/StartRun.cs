using Explorers.Camera;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.GameLogic.Shared.StateMachine.Actions;
using Explorers.UI.Menus;
using elbeRo.UI.Window;
using UnityEngine;

namespace Explorers.GameLogic.Runner.StateMachine.Actions
{
    /// <summary>
    /// Starts a paused run with the default vehicle and a random quest, switches the base camera off
    /// and swaps the HUD (or the tally of the last run) for the runner menu.
    /// </summary>
    [AddComponentMenu("Explorers/Runner/Runner: Start Run")]
    public sealed class StartRun : AbstractBlockingAction
    {
        /// <summary>
        /// The runner menu's GameObject name, which the <see cref="MenuManager"/> knows it by.
        /// </summary>
        public const string RunnerMenuName = "RunnerMenu";

        [SerializeField] private PlayerVehicleDatabase vehicleDatabase;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            RunnerManager runner = RunnerManager.Instance;
            runner.Initialize();
            runner.StartRun(vehicleDatabase.DefaultVehicle);
            runner.ScoreModule.StartRandomQuest();
            // Nothing moves until the countdown is over.
            runner.IsPaused = true;
            // While the run is on, the runner camera is the main camera.
            CameraController.Instance.GetComponent<UnityEngine.Camera>().enabled = false;

            MenuManager.Instance.DeactivateMenuImmediately(HUDMenu.Instance);
            MenuManager.Instance.DeactivateMenuImmediately(TallyMenu.Instance);
            MenuManager.Instance.ActivateMenu(RunnerMenuName);
        }
    }
}
