/*
 * Extension methods on IWindow that set the Interactable flag of UGUIEventListener components. The
 * params overloads act only on the buttons passed in. The whole-window overloads cast the window
 * to MonoBehaviour and walk its children, so they need an IWindow that is a component.
 */
namespace Explorers.Extensions {
    using elbeRo.UI.UGUI;
    using elbeRo.UI.Window;

    using UnityEngine;

    public static class IWindowExtension {
        public static void SetInteractable(this IWindow window, bool interactable, params GameObject[] buttons) {

            for (int i = 0; i < buttons.Length; i++) {
                GameObject buttonGameObject = buttons[i];

                // Null or destroyed GameObjects in the array are skipped, so callers may pass
                // optional buttons.
                if (buttonGameObject) {
                    UGUIEventListener.Get(buttonGameObject).Interactable = interactable;
                }
            }
        }

        public static void SetInteractable(this IWindow window, bool interactable) {
            // GetComponentsInChildren also searches the window's own GameObject and, by default,
            // skips inactive objects.
            UGUIEventListener[] listeners = (window as MonoBehaviour).GetComponentsInChildren<UGUIEventListener>();

            foreach (UGUIEventListener listener in listeners) {
                listener.Interactable = interactable;
            }
        }

        public static void SetInteractableExcluding(this IWindow window, bool interactable, GameObject excluding) {
            UGUIEventListener[] listeners = (window as MonoBehaviour).GetComponentsInChildren<UGUIEventListener>();

            foreach (UGUIEventListener listener in listeners) {
                // Only a listener on exactly the excluded GameObject is left alone. Listeners on
                // its child objects still change.
                if (listener.gameObject != excluding) {
                    listener.Interactable = interactable;
                }
            }
        }

        public static void SetInteractable(this IWindow window, bool interactable, params UGUIEventListener[] buttons) {

            for (int i = 0; i < buttons.Length; i++) {
                UGUIEventListener btnListener = buttons[i];

                // Null or destroyed listeners in the array are skipped.
                if (btnListener) {
                    btnListener.Interactable = interactable;
                }
            }
        }
    }
}
