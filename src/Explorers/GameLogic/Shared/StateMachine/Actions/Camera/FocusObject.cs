/*
 * A state-machine action that, on state entry, asks the camera controller to focus the parameter's
 * object at the set zoom, and can hold the state until that focus ends.
 */
using Explorers.Camera;
using elbeRo.Singleton;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace Explorers.GameLogic.Shared.StateMachine.Actions.Camera
{
    /// <summary>
    /// Focus the attached camera on a <see cref="GameObject" />.
    /// </summary>
    [AddComponentMenu("Explorers/Shared/Camera/Focus Object")]
    public sealed class FocusObject : AbstractCameraAction
    {
        [SerializeField] private GameObjectParameter gameObject;
        [SerializeField] private bool waitTillFinished;
        [SerializeField] private float zoom = 5;

        private bool smooth = true;

        /// <inheritdoc />
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (gameObject.Value)
            {
                // With waitTillFinished off this is true at once; otherwise the callback below
                // sets it back to true when the camera call completes.
                IsFinished = !waitTillFinished;

                CameraController.Instance.FocusObject(gameObject.Value.transform, smooth, zoom, null, () => { IsFinished = true; });
            }
        }
    }
}
