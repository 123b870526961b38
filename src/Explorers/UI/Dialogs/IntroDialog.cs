/*
 * Plays a tutorial intro once per intro type, as a series of localized pages with an optional
 * character sprite that the continue button steps through. Show checks and sets the type's bit in
 * the player's record, picks the matching data entry, freezes the camera and ducks the music; Hide
 * undoes the camera and music and resets the page index.
 */
using Explorers.Camera;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Audio;
using elbeRo.UI.UGUI;
using System;
using System.Collections.Generic;
using Explorers.GameLogic.Player;
using UnityEngine;
using UnityEngine.UI;
using CameraController = Explorers.Camera.CameraController;
using elbeRo.Singleton;
using elbeRo.Localization;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu( "Explorers/UI/Dialogs/UI: Intro Dialog" )]
    public sealed class IntroDialog : AbstractDialog<IntroDialog>
    {
        /// <summary>
        /// Flags, so the intro types shown can be stored as bits in one record field.
        /// </summary>
        [Flags]
        public enum IntroDialogType
        {
            BaseIntro = 1, RunnerIntro = 1 << 1
        }

        [Serializable]
        public struct LocaKeyAndSprite
        {
            [SerializeField, LocalizedString]
            public string locaKey;
            [SerializeField]
            public Sprite characterSprite;
        }

        [Serializable]
        public struct IntroDialogData
        {
            [SerializeField]
            public IntroDialogType introType;
            [SerializeField]
            public List<LocaKeyAndSprite> introData;
        }

        [SerializeField]
        private Text mainText;

        /// <summary>
        /// One entry for each intro type, each with its ordered pages.
        /// </summary>
        [SerializeField, VerifyContiguous, VerifyNotNull]
        private List<IntroDialogData> introDialogFields;

        [SerializeField, VerifyNotNull]
        [Header( "Buttons" )]
        private GameObject continueButton;

        [SerializeField]
        private Image characterImage;

        /// <summary>
        /// Index of the page now shown in currentIntroDialogData.introData.
        /// </summary>
        private int currentListIndex = 0;

        private IntroDialogData currentIntroDialogData;

        protected override void OnAwake()
        {
            base.OnAwake();

            UGUIEventListener.Get( continueButton ).onPointerClick += HandleContinue;
        }

        public void Show( IntroDialogType introType )
        {
            // Goes ahead only when none of the requested bits are set yet; for example, with
            // BaseIntro already recorded, Show(BaseIntro) just logs.
            if( ( LocalPlayer.Instance.Record.ShownTutorialIntros & introType ) == 0 )
            {
                // There is no break, so when two entries share a type, the last one wins.
                for( int i = 0; i < introDialogFields.Count; ++i )
                {
                    if( introDialogFields[i].introType == introType )
                    {
                        currentIntroDialogData = introDialogFields[i];
                    }
                }

                // The bit is recorded before the dialog opens, so the intro counts as shown even
                // if it is closed early.
                LocalPlayer.Instance.Record.ShownTutorialIntros |= introType;

                if( CameraController.Instance != null )
                {
                    CameraController.Instance.Flag = CameraStateFlag.ExternallyControlled;
                }

                AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 0.5f );

                ShowInternal();
            }
            else
            {
                Debug.Log( "Tutorial of type " + introType + " was already shown" );
            }
                   
        }

        public override bool Hide(Action onComplete = null)
        {
            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 1f );

            if( CameraController.Instance != null )
            {
                CameraController.Instance.Flag = CameraStateFlag.UseInput | CameraStateFlag.Update | CameraStateFlag.Restrict;
            }

            currentListIndex = 0;
            return base.Hide( onComplete );
        }

        protected override void UpdateDataInternal()
        {
            mainText.text = Localizer.Get( currentIntroDialogData.introData[currentListIndex].locaKey );

            // A page without a sprite keeps the sprite from the page before it.
            if (currentIntroDialogData.introData[currentListIndex].characterSprite != null)
            {
                characterImage.sprite = currentIntroDialogData.introData[currentListIndex].characterSprite;
            }
        }

        private void HandleContinue( GameObject go )
        {
            // With 3 pages, clicks move the index from 0 to 1 and then to 2, and the next click
            // hides; the index goes back to 0 for the next intro.
            if( currentListIndex < currentIntroDialogData.introData.Count - 1 )
            {
                currentListIndex++;
                UpdateData();
            }
            else
            {
                currentListIndex = 0;
                Hide();
            }

        }
    }
}
