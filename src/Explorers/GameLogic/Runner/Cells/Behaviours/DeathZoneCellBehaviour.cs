/*
 * When the player controller enters this cell, camera control passes to an external controller.
 * The behaviour does not kill the player itself.
 */
using UnityEngine;
using Explorers.Camera;
using UnityEngine.EventSystems;
using Explorers.GameLogic.Runner.Agents;

namespace Explorers.GameLogic.Runner.Cells.Behaviours
{
    [AddComponentMenu("Death Zone")]
    public class DeathZoneCellBehaviour : AbstractCellBehaviour, IAgentIdentity
    {
        public ControllerSelection Who
        {
            // Fixed to Player and not serialized, so enemies never set it off.
            get { return ControllerSelection.Player; }
        }

        public override void OnCellEnter(AbstractRunnerController controller)
        {
            base.OnCellEnter(controller);

            if (AbstractCellBehaviour.CheckIdentity(controller, this))
            {
                Debug.Log("Player ran into deathzone");
                // Switching the flag hands the camera to outside control, so it stops following
                // the player agent on its own.
                RunnerCameraController.Instance.Flag = CameraStateFlag.ExternallyControlled;
            }
        }
    }
}
