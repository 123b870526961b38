using Explorers.UI.Dialogs;
using UnityEngine;

namespace Explorers.GameLogic.Shared.StateMachine.Actions
{
    /// <summary>
    /// Shows the intro of its type, which the dialog does only the first time, and holds the state
    /// until the dialog is closed.
    /// </summary>
    [AddComponentMenu("Explorers/Shared/Show Intro")]
    public sealed class ShowIntro : AbstractBlockingAction
    {
        [SerializeField] private IntroDialog.IntroDialogType introType = IntroDialog.IntroDialogType.RunnerIntro;

        public override bool IsFinished
        {
            get { return !IntroDialog.Instance.gameObject.activeSelf; }
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            IntroDialog.Instance.Show(introType);
        }
    }
}
