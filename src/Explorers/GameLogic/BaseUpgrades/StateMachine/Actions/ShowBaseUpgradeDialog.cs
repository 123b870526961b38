using Explorers.GameLogic.Shared.StateMachine.Actions;
using Explorers.UI.Dialogs;
using UnityEngine;

namespace Explorers.GameLogic.BaseUpgrades.StateMachine.Actions
{
    /// <summary>
    /// Shows the <see cref="BaseUpgradeDialog" /> unless it is open already (the state was entered
    /// from the dialog itself, after an upgrade) and holds the state until the dialog is closed.
    /// </summary>
    [AddComponentMenu("Explorers/BaseUpgrades/Show Base Upgrade Dialog")]
    public sealed class ShowBaseUpgradeDialog : AbstractBlockingAction
    {
        /// <inheritdoc />
        public override bool IsFinished
        {
            get { return !BaseUpgradeDialog.Instance.gameObject.activeSelf; }
        }

        /// <inheritdoc />
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (IsFinished)
            {
                BaseUpgradeDialog.Instance.Show();
            }
        }
    }
}
