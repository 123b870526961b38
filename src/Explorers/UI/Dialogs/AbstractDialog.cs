using System;
using elbeRo.Singleton;
using elbeRo.UI.UGUI;
using UnityEngine;

namespace Explorers.UI.Dialogs
{
    /// <summary>
    /// Base of the dialogs: a scene singleton that stays hidden until its own Show method calls
    /// <see cref="ShowInternal"/>, and closes through <see cref="Hide"/> or its optional close
    /// button. It starts active in the scene so that it wakes and registers as Instance, then
    /// hides itself.
    /// </summary>
    public abstract class AbstractDialog<T> : MonoBehaviourSingleton<T> where T : MonoBehaviour
    {
        [SerializeField]
        private GameObject closeButton = null;

        private Action onHide;
        private bool isShowing;

        protected override void OnAwake()
        {
            base.OnAwake();

            if (closeButton)
            {
                UGUIEventListener.Get(closeButton).onPointerClick += HandleCloseButtonClickEvent;
            }

            // A dialog first woken by being shown stays shown.
            if (!isShowing)
            {
                cachedGameObject.SetActive(false);
            }
        }

        /// <summary>
        /// Activates the dialog and fills it. onCompleted is called once the dialog is shown,
        /// onHide when it is hidden the next time.
        /// </summary>
        protected void ShowInternal(Action onHide = null, Action onCompleted = null)
        {
            this.onHide = onHide;
            isShowing = true;
            cachedGameObject.SetActive(true);
            UpdateDataInternal();
            onCompleted?.Invoke();
        }

        /// <summary>
        /// Returns false when the dialog was not shown. The dialog and its children get
        /// OnParentBeingDeactivated before it goes inactive; onComplete is called in both cases.
        /// </summary>
        public virtual bool Hide(Action onComplete = null)
        {
            bool wasShown = cachedGameObject.activeSelf;

            if (wasShown)
            {
                cachedGameObject.BroadcastMessage("OnParentBeingDeactivated", cachedGameObject, SendMessageOptions.DontRequireReceiver);
                isShowing = false;
                cachedGameObject.SetActive(false);

                Action hidden = onHide;
                onHide = null;
                hidden?.Invoke();
            }

            onComplete?.Invoke();
            return wasShown;
        }

        public void UpdateData()
        {
            UpdateDataInternal();
        }

        protected abstract void UpdateDataInternal();

        private void HandleCloseButtonClickEvent(GameObject go)
        {
            Hide();
        }
    }
}
