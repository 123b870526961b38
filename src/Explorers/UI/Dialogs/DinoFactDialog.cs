/*
 * Shows a plain message string, sets before showing, and ducks music to half volume until Hide
 * restores it.
 */
using UnityEngine;
using elbeRo.Audio;
using UnityEngine.UI;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu("Explorers/UI/Dialogs/UI: Dino Fact Dialog")]
    public sealed class DinoFactDialog : AbstractDialog<DinoFactDialog>
    {
        [SerializeField, elbeRo.AssetVerifier.Attributes.VerifyNotNull]
        [Header( "Texts" )]
        private Text messageText;

        public void Show(string message)
        {
            // Set before ShowInternal so the dialog opens with this message already in place.
            messageText.text = message;

            ShowInternal();

            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 0.5f );
        }

        public override bool Hide( System.Action onComplete = null )
        {
            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 1f );

            return base.Hide( onComplete );
        }

        protected override void UpdateDataInternal()
        {
        }
    }
}
