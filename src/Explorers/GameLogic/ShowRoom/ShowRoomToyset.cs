/*
 * A clickable toyset in the show room. The manager moves the camera to this toyset's CameraPoint
 * and then calls OnFocusChanged, which parents the camera to the attachment transform so that the
 * camera moves with it. When focus leaves, the camera is parented back to the manager. A click
 * fires the animator's Play trigger.
 */
using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Runner.Agents.Vehicles;
using Explorers.Input;
using Explorers.ShowRoom;
using Explorers.UI;
using Explorers.UI.Menus;
using elbeRo.Audio;
using elbeRo.Singleton;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Explorers.GameLogic.ShowRoom
{
    /// <summary>
    /// Class for handling a toyset.
    /// </summary>
    public class ShowRoomToyset : AbstractClickableMonoBehaviour
    {
        [SerializeField] private CameraPoint camera;

        [Header("Animated Path")] [SerializeField] private Transform attachmentTransform;

        [SerializeField] private Animator animator;

        /// <summary>
        /// Gets the camera.
        /// </summary>
        public CameraPoint Camera
        {
            get { return camera; }
        }

        public void OnFocusChanged(bool inFocus)
        {
            if (inFocus)
            {
                ShowRoomCameraController.Instance.cachedTransform.parent = attachmentTransform;
            }
            else
            {
                // The manager's callback unfocuses the old toyset before focusing the new one, so
                // the camera ends up parented to the newly focused toyset.
                ShowRoomCameraController.Instance.cachedTransform.parent = ShowRoomManager.Instance.cachedTransform;
            }
        }

        public override void HandleClickEvent(PointerEventData eventData)
        {
            if (animator != null)
            {
                animator.SetTrigger("Play");
            }
        }

        private void OnDisable()
        {
            if (animator != null)
            {
                // Rebind resets the animator, so a toyset that is disabled and later enabled again
                // starts without the pose left by an earlier Play.
                animator.Rebind();
            }
        }
    }
}
