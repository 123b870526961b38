using System;
using elbeRo.Singleton;
using elbeRo.UI.Window;
using Explorers.Extensions;
using UnityEngine;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// Base of the menus: a scene singleton and a window of the <see cref="MenuManager"/>, known
    /// there by its GameObject's name.
    /// </summary>
    public abstract class AbstractMenuSingleton<T> : MonoBehaviourSingleton<T>, IWindow where T : MonoBehaviour
    {
        private int lastUpdateFrame = -1;

        /// <summary>
        /// Shows the menu through the MenuManager, which plays its transitions; onComplete follows
        /// once they are done.
        /// </summary>
        public virtual void Activate(Action onComplete = null)
        {
            MenuManager.Instance.ActivateMenu(cachedGameObject.name, onComplete);
        }

        /// <summary>
        /// Turns the buttons of the menu's active objects on or off.
        /// </summary>
        public void SetInteractable(bool interactable)
        {
            IWindowExtension.SetInteractable(this, interactable);
        }

        /// <summary>
        /// Menus turn their buttons off when one is pressed, so on the first frame after the menu
        /// is shown again, however it was shown, its buttons are made interactable again.
        /// </summary>
        protected virtual void Update()
        {
            if (lastUpdateFrame != Time.frameCount - 1)
            {
                SetInteractable(true);
            }
            lastUpdateFrame = Time.frameCount;
        }
    }
}
