using Explorers.Camera;
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Shared.StateMachine.Actions.Camera;
using UnityEngine;

namespace Explorers.GameLogic.BaseUpgrades.StateMachine.Actions
{
    /// <summary>
    /// Focus the attached camera on the camera point of the newest base upgrade.
    /// </summary>
    [AddComponentMenu("Explorers/BaseUpgrades/Focus Base Camera Point")]
    public sealed class FocusBaseCameraPoint : AbstractCameraAction
    {
        [SerializeField] private bool waitTillFinished;

        /// <inheritdoc />
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            CameraPoint cameraPoint = BaseUpgradeManager.Instance.GetCurrentCameraPoint();
            if (cameraPoint)
            {
                IsFinished = !waitTillFinished;

                // The camera point is its own focus target, so the camera takes its pose.
                CameraController.Instance.FocusObject(cameraPoint.cachedTransform, true, 0, null, () => { IsFinished = true; });
            }
        }
    }
}
