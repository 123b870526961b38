/*
 * Shows one full-screen localized text and takes the camera out of input control while the dialog
 * is enabled.
 */
using Explorers.Camera;
using elbeRo.Localization;
using elbeRo.Singleton;
using UnityEngine;
using UnityEngine.UI;
using CameraController = Explorers.Camera.CameraController;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu( "Explorers/UI/Dialogs/UI: Fullscreen Text Dialog" )]
    public sealed class FullScreenTextDialog : AbstractDialog<FullScreenTextDialog>
    {
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        private Text mainText;

        
        /// <summary>
        /// A localization key, not display text; UpdateDataInternal resolves it through Localizer.
        /// </summary>
        private string textBody;

        public void Show( string textBody )
        {
            this.textBody = textBody;

            if( CameraController.Instance != null )
            {
                // The camera is set to externally controlled only when a camera controller exists.
                CameraController.Instance.Flag = CameraStateFlag.ExternallyControlled;
            }

            ShowInternal();
        }

        protected override void UpdateDataInternal()
        {
            mainText.text = Localizer.Get( textBody );
        }

        /// <summary>
        /// The camera is restored on disable rather than in Hide, so any path that deactivates the
        /// dialog gives input back.
        /// </summary>
        void OnDisable()
        {
            if( CameraController.Instance != null )
            {
                CameraController.Instance.Flag = CameraStateFlag.UseInput | CameraStateFlag.Update | CameraStateFlag.Restrict;
            }
        }
    }
}
