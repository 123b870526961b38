using Explorers.Camera;
using UnityEngine;
using VerifyNotNull = elbeRo.AssetVerifier.Attributes.VerifyNotNullAttribute;

namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// AbstractRunnerAgent specific to PlayerVehicles.
    /// </summary>
    [AddComponentMenu("Explorers/GameLogic/Runner/Agents/Player Agent")]
    public class PlayerAgent : AbstractRunnerAgent
    {
        [SerializeField, VerifyNotNull] private Transform cameraAttachment;

        [Header("FoV Settings")]
        [SerializeField] private float defaultFov = 60;
        [SerializeField] private float boostFov = 80;
        [SerializeField] private float fovLerpSpeed = 0.3f;

        /// <returns>Accessor to the transform that the camera will be attached to.</returns>
        public Transform CameraAttachment
        {
            get { return this.cameraAttachment; }
        }

        protected override void Awake()
        {
            base.Awake();
            // The camera is pointed at this agent as soon as it awakes.
            RunnerCameraController.Instance.Agent = this;
        }

        /// <summary>
        /// The level ahead is generated each frame from the player's position.
        /// </summary>
        protected virtual void Update()
        {
            Controller.GenerateLevelSegments();
        }

        /// <param name="eventData">Pointer information related to and event sent from the InputSystem.</param>
        /// <remarks>
        /// Overriding this method to define an empty body will prevent click events from being broadcast by PlayerAgents when clicked on.
        /// </remarks>
        public override void HandleClickEvent(UnityEngine.EventSystems.PointerEventData eventData)
        {
        }

        /// <summary>
        /// Counts a metre each time the z position crosses an integer boundary. For example, going
        /// from 4.9 to 5.1 gives 0.1 &lt; 0.9, so one metre is tracked. A single step larger than
        /// one unit is still counted as only one metre.
        /// </summary>
        public override void MoveForward()
        {
            // check if crossed meter to keep track of distance if not
            float nextZ = this.cachedTransform.position.z + GameSettings.Instance.RunnerSpeed;
            if (nextZ % 1 < this.cachedTransform.position.z % 1)
            {
                RunnerManager.Instance.ScoreModule.TrackDistance(1);
            }
            base.MoveForward();
        }

        public override void Boost()
        {
            base.Boost();
            RunnerCameraController.Instance.SetFoV(this.boostFov, this.fovLerpSpeed);
        }
        
        public override void EndBoost()
        {
            base.EndBoost();
            RunnerCameraController.Instance.SetFoV(this.defaultFov, this.fovLerpSpeed);
        }
    }
}
