/*
 * Counts down whole seconds on screen, playing an animator trigger, a sound and a pooled effect on
 * each tick, and a separate sound and effect at the end. Show starts one coroutine, which runs the
 * loop, shows the zero text, hides the dialog and then calls the caller's onComplete. Music is
 * ducked to half volume from Show until Hide.
 */
using System;
using UnityEngine;

using elbeRo.Audio;
using elbeRo.Pooling;
using UnityEngine.UI;
using elbeRo.Localization;
using System.Collections;
using elbeRo.Singleton;
using elbeRo.Attributes;

namespace Explorers.UI.Dialogs
{
    [AddComponentMenu("HorseHotel/UI/Dialogs/UI: Countdown Dialog")]
    public sealed class CountdownDialog : AbstractDialog<CountdownDialog>
    {
        [SerializeField]
        private Animator cachedAnimator;
        [SerializeField]
        [LocalizedString]
        private string zeroSecondsRemainingText;

        [SerializeField]
        private Text secondsRemainingText;
        [SerializeField]
        private AudioObject countdownTickAudio;
        [SerializeField]
        private AudioObject countdownFinishedAudio;
        [SerializeField]
        private GameObject countdownTickVFX;
        [SerializeField]
        private GameObject countdownFinishedVFX;

        /// <summary>
        /// Seconds left; the coroutine lowers it by one on each pass.
        /// </summary>
        private int countdownTime;

        private int lastIntReached;

        private elbeRo.General.Coroutine countdownCoroutine;

        //Effect Animator Triggers
        private int playCountdownEffectTriggerHash;

        /// <summary>
        /// While true, ticks change neither the text nor the effects, but the time still runs down.
        /// </summary>
        private bool countDownStopped;

        public bool CountDownStopped
        {
            get { return countDownStopped; }
            set { countDownStopped = value; }
        }

        protected override void OnAwake()
        {
            base.OnAwake();

            // The trigger hash is computed once here so that PlayEffects does not hash the string
            // on every tick.
            playCountdownEffectTriggerHash = Animator.StringToHash("PlayCountdownEffect");
        }


        public void Show( Action onComplete, int countdownLength )
        {
            ShowInternal();

            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 0.5f );

            countdownTime = countdownLength;

            lastIntReached = countdownLength;

            // If a countdown is already running, this call only resets countdownTime; the running
            // coroutine keeps the onComplete it was started with.
            if( countdownCoroutine == null )
            {
                countdownCoroutine = elbeRo.General.Coroutine.Create( CountDownCoroutine( onComplete ), true );
            }
        }

        public override bool Hide( Action onComplete = null )
        {
            AudioManager.Instance.DuckCategory( AudioManager.musicCategoryId, 1.0f );

            return base.Hide( onComplete );
        }

        protected override void UpdateDataInternal()
        {
        }

        /// <summary>
        /// With a length of 3 it shows 3, 2 and 1 one second apart, then the zero text after the
        /// third wait, so it takes 3 seconds in all; a length of 0 still shows "0" once, because
        /// the check comes after the body.
        /// </summary>
        private IEnumerator CountDownCoroutine( Action onComplete )
        {
            do
            {
                if (!CountDownStopped)
                {
                    secondsRemainingText.text = countdownTime.ToString();

                    PlayEffects( countdownTickAudio, countdownTickVFX );
                }

                countdownTime--;

                yield return new WaitForSeconds( 1.0f );
            }
            while( countdownTime > 0 );

            // Reached only after the last one-second wait.
            secondsRemainingText.text = Localizer.Get( zeroSecondsRemainingText );
            PlayEffects( countdownFinishedAudio, countdownFinishedVFX );

            // Cleared and hidden before the callback so onComplete can start a fresh countdown
            // through Show.
            countdownCoroutine = null;

            Hide();

            onComplete();
        }

        private void PlayEffects( AudioObject sfx, GameObject vfx )
        {
            // Each tick or finish fires the same animator trigger and plays the given sound and
            // effect at the dialog's position.
            cachedAnimator.SetTrigger(playCountdownEffectTriggerHash);

            AudioManager.Play( sfx );

            GameObjectPool.Instantiate( vfx, cachedTransform, cachedTransform.position );
        }
    }
}
