using Explorers.GameLogic.Shared.StateMachine.Actions;
using Explorers.UI.Dialogs;
using UnityEngine;

namespace Explorers.GameLogic.Runner.StateMachine.Actions
{
    /// <summary>
    /// Shows the countdown and holds the state until it calls back. Left earlier (the player exits),
    /// the countdown is hidden.
    /// </summary>
    [AddComponentMenu("Explorers/Runner/Runner: Countdown")]
    public sealed class Countdown : AbstractBlockingAction
    {
        [SerializeField] private int seconds = 3;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            IsFinished = false;
            CountdownDialog.Instance.Show(() => { IsFinished = true; }, seconds);
        }

        public override void OnStateExit()
        {
            base.OnStateExit();

            if (!IsFinished)
            {
                CountdownDialog.Instance.Hide();
            }
        }
    }
}
