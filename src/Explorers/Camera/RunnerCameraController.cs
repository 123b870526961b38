using elbeRo.Singleton;
using Explorers.GameLogic.Runner.Agents;
using UnityEngine;

namespace Explorers.Camera
{
    /// <summary>
    /// The runner camera. It sits on the player agent's camera attachment while its flag has
    /// <see cref="CameraStateFlag.Update"/> and eases its field of view toward the one last set.
    /// </summary>
    [AddComponentMenu("Explorers/Camera/Runner Camera Controller")]
    [RequireComponent(typeof(UnityEngine.Camera))]
    public class RunnerCameraController : MonoBehaviourSingleton<RunnerCameraController>
    {
        [SerializeField]
        private CameraStateFlag flag;

        private UnityEngine.Camera cachedCamera;
        private float targetFieldOfView;

        /// <summary>
        /// Fraction of the remaining field of view change applied each frame.
        /// </summary>
        private float fieldOfViewLerpSpeed = 1;

        public PlayerAgent Agent { get; set; }

        public CameraStateFlag Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            cachedCamera = GetComponent<UnityEngine.Camera>();
            targetFieldOfView = cachedCamera.fieldOfView;
        }

        private void LateUpdate()
        {
            if (Agent && (flag & CameraStateFlag.Update) != 0)
            {
                cachedTransform.position = Agent.CameraAttachment.position;
                cachedTransform.rotation = Agent.CameraAttachment.rotation;
            }

            cachedCamera.fieldOfView = Mathf.Lerp(cachedCamera.fieldOfView, targetFieldOfView, fieldOfViewLerpSpeed);
        }

        public void SetFoV(float fieldOfView, float lerpSpeed)
        {
            targetFieldOfView = fieldOfView;
            fieldOfViewLerpSpeed = lerpSpeed;
        }

        /// <summary>
        /// The camera moves by the same offset as the level, so the view does not jump, also while
        /// it does not follow the agent.
        /// </summary>
        public void SnapBack(Vector3 offset)
        {
            cachedTransform.position += offset;
        }
    }
}
