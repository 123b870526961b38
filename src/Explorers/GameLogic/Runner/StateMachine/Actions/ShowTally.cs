using Explorers.GameLogic.Shared.StateMachine.Actions;
using Explorers.UI.Menus;
using elbeRo.UI.Window;
using UnityEngine;

namespace Explorers.GameLogic.Runner.StateMachine.Actions
{
    /// <summary>
    /// Swaps the runner menu for the tally of the run.
    /// </summary>
    [AddComponentMenu("Explorers/Runner/Runner: Show Tally")]
    public sealed class ShowTally : AbstractBlockingAction
    {
        /// <summary>
        /// The tally menu's GameObject name, which the <see cref="MenuManager"/> knows it by.
        /// </summary>
        public const string TallyMenuName = "TallyMenu";

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            MenuManager.Instance.DeactivateMenuImmediately(RunnerMenu.Instance);
            MenuManager.Instance.ActivateMenu(TallyMenuName);
        }
    }
}
