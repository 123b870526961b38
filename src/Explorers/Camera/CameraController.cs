using System;
using elbeRo.Singleton;
using Explorers.GameLogic.Dinosaurs;
using UnityEngine;

namespace Explorers.Camera
{
    /// <summary>
    /// The main camera of the base. It moves to the objects it is asked to focus, onto their camera
    /// point when they carry one, while its flags let it update.
    /// </summary>
    [AddComponentMenu("Explorers/Camera/Camera Controller")]
    [RequireComponent(typeof(UnityEngine.Camera))]
    public class CameraController : MonoBehaviourSingleton<CameraController>
    {
        [SerializeField]
        private CameraStateFlag flag = CameraStateFlag.UseInput | CameraStateFlag.Update | CameraStateFlag.Restrict;

        /// <summary>
        /// Seconds a smooth focus takes.
        /// </summary>
        [SerializeField]
        private float focusDuration = 1f;

        /// <summary>
        /// The direction the camera looks at a target without a camera point; the zoom is the
        /// distance along it.
        /// </summary>
        [SerializeField]
        private Vector3 focusDirection = new Vector3(0, -1, 1);

        private UnityEngine.Camera cachedCamera;
        private Transform focusTarget;
        private float focusZoom;
        private float focusTime;
        private Vector3 startPosition;
        private Quaternion startRotation;
        private float startFieldOfView;
        private Action onFocusComplete;

        /// <summary>
        /// A focus only moves on while the flag has <see cref="CameraStateFlag.Update"/>, so it waits
        /// while the camera is externally controlled.
        /// </summary>
        public CameraStateFlag Flag
        {
            get { return flag; }
            set { flag = value; }
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            cachedCamera = GetComponent<UnityEngine.Camera>();
        }

        /// <summary>
        /// A new focus replaces a running one, whose onComplete is then never called. Without
        /// smoothing the camera is there at once and onComplete is called before this returns.
        /// </summary>
        public void FocusObject(Transform target, bool smooth, float zoom, Action onStart, Action onComplete)
        {
            focusTarget = target;
            focusZoom = zoom;
            focusTime = smooth ? 0 : focusDuration;
            startPosition = cachedTransform.position;
            startRotation = cachedTransform.rotation;
            startFieldOfView = cachedCamera.fieldOfView;
            onFocusComplete = onComplete;

            onStart?.Invoke();

            if (!smooth)
            {
                MoveToFocus();
            }
        }

        private void Update()
        {
            if (focusTarget && (flag & CameraStateFlag.Update) != 0)
            {
                focusTime += Time.deltaTime;
                MoveToFocus();
            }
        }

        /// <summary>
        /// The end pose is read every frame, so the camera reaches a target that moves meanwhile.
        /// </summary>
        private void MoveToFocus()
        {
            CameraPoint cameraPoint = focusTarget.GetComponentInChildren<CameraPoint>();
            Vector3 position = focusTarget.position - focusDirection.normalized * focusZoom;
            Quaternion rotation = Quaternion.LookRotation(focusDirection);
            float fieldOfView = startFieldOfView;

            if (cameraPoint)
            {
                position = cameraPoint.cachedTransform.position;
                rotation = cameraPoint.cachedTransform.rotation;
                fieldOfView = cameraPoint.FieldOfView;
            }

            float t = focusDuration > 0 ? Mathf.Clamp01(focusTime / focusDuration) : 1;
            cachedTransform.position = Vector3.Lerp(startPosition, position, t);
            cachedTransform.rotation = Quaternion.Lerp(startRotation, rotation, t);
            cachedCamera.fieldOfView = Mathf.Lerp(startFieldOfView, fieldOfView, t);

            if (t >= 1)
            {
                Action onComplete = onFocusComplete;
                focusTarget = null;
                onFocusComplete = null;
                onComplete?.Invoke();
            }
        }
    }
}
