using Explorers.GameLogic.Shared.StateMachine.Actions;
using UnityEngine;

namespace Explorers.GameLogic.Runner.StateMachine.Actions
{
    /// <summary>
    /// Lets the run go on and holds the state until it ends, which the player's death does.
    /// </summary>
    [AddComponentMenu("Explorers/Runner/Runner: Play Run")]
    public sealed class PlayRun : AbstractBlockingAction
    {
        public override bool IsFinished
        {
            get { return !RunnerManager.Instance.IsRunActive; }
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            RunnerManager.Instance.IsPaused = false;
        }
    }
}
