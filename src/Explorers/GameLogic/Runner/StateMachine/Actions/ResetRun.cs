using Explorers.Camera;
using Explorers.GameLogic.Shared.StateMachine.Actions;
using Explorers.UI.Menus;
using elbeRo.UI.Window;
using UnityEngine;

namespace Explorers.GameLogic.Runner.StateMachine.Actions
{
    /// <summary>
    /// Clears the run's score, which grants its pickups as credits, and resets the runner. With
    /// shutDown the runner is also shut down, the base camera is switched on again and the runner's
    /// menus give way to the HUD.
    /// </summary>
    [AddComponentMenu("Explorers/Runner/Runner: Reset Run")]
    public sealed class ResetRun : AbstractBlockingAction
    {
        /// <summary>
        /// The HUD's GameObject name, which the <see cref="MenuManager"/> knows it by.
        /// </summary>
        public const string HUDMenuName = "HUD";

        [SerializeField] private bool shutDown;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            RunnerManager runner = RunnerManager.Instance;
            runner.ScoreModule.ClearScore();
            runner.Reset();

            if (shutDown)
            {
                runner.ShutDown();
                CameraController.Instance.GetComponent<UnityEngine.Camera>().enabled = true;
                MenuManager.Instance.DeactivateMenuImmediately(RunnerMenu.Instance);
                MenuManager.Instance.DeactivateMenuImmediately(TallyMenu.Instance);
                MenuManager.Instance.ActivateMenu(HUDMenuName);
            }
        }
    }
}
