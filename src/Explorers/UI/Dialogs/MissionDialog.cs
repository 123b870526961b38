/*
 * Toggles between a new-mission and a completed-mission background and passes the hide and
 * completion callbacks on to the base show. The class is marked obsolete, so any use of it raises
 * a compiler warning.
 */
using elbeRo.AssetVerifier.Attributes;
using UnityEngine;
using UnityEngine.UI;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu( "Explorers/UI/Dialogs/UI: Mission Dialog" )]
    [System.Obsolete("Not used anymore, missing displays are part of the runner UI menu.")]
    public sealed class MissionDialog : AbstractDialog<MissionDialog>
    {
        [SerializeField, VerifyNotNull]
        [Header( "Texts" )]
        private Text descriptionText;

        [SerializeField, VerifyNotNull]
        private Text titleText;

        [SerializeField, VerifyNotNull]
        private Text amountText;

        [SerializeField, VerifyNotNull]
        [Header( "Images" )]
        private Image Icon;

        [SerializeField, VerifyNotNull]
        private GameObject newMissionBackground;
        [SerializeField, VerifyNotNull]
        private GameObject completedMissionBackground;

        /// <summary>
        /// Picks which of the two backgrounds UpdateDataInternal shows; the other is turned off.
        /// </summary>
        private bool isNewMission = true;

        public void Show( bool isNewMission, System.Action onHide = null, System.Action onCompleted = null )
        {
            this.isNewMission = isNewMission;
            // Both callbacks go to the base unchanged and may be null.
            ShowInternal( onHide, onCompleted );
        }

        protected override void UpdateDataInternal()
        {
            newMissionBackground.SetActive( isNewMission );
            completedMissionBackground.SetActive( !isNewMission );
        }
    }
}
