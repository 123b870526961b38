/*
 * Lets the player step through the showroom's toy sets. The forward and back buttons and left or
 * right swipes all call ShowRoomManager.FocusNextToyset, and the exit button goes back to the
 * "Main" scene. The buttons slide in and out through their PositionTransition: forward slides in
 * on enable, each step slides the opposite button in, and FirstOrLastToysetFocused slides out the
 * button that would go past an end. A gesture module is created on each enable and shut down on
 * disable. Activate plays an entry sound before the base activation runs.
 */
using System;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Runner.Agents;
using Explorers.GameLogic.ShowRoom;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Audio;
using elbeRo.Pooling;
using elbeRo.UI.UGUI;
using elbeRo.UI.Window;
using elbeRo.Utilities;
using UnityEngine;
using Explorers.UI.Dialogs;
using elbeRo.UI.Transition;

namespace Explorers.UI.Menus
{
    /// <summary>
    /// This display lets the players browse through the toy sets of the showroom.
    /// </summary>
    [AddComponentMenu("Explorers/UI/Menus/UI: Showroom Menu")]
    public class ShowroomMenu : AbstractMenuSingleton<ShowroomMenu>
    {
        [SerializeField, VerifyNotNull]
        [Header("Buttons")]
        private GameObject exitButton  = null;
        [SerializeField, VerifyNotNull] private GameObject forwardButton;
        [SerializeField, VerifyNotNull] private GameObject backwardsButton;

        [SerializeField, VerifyNotNull]
        [Header("Audio")]
        private AudioObject enterAudio = null;

        /// <summary>
        /// Exists only while the menu is enabled; OnDisable shuts it down and clears it.
        /// </summary>
        private GestureInputModule gestureModule;

        protected override void Awake()
        {
            base.Awake();
            UGUIEventListener.Get(exitButton).onPointerClick += HandleExitButtonClickEvent;
            UGUIEventListener.Get(forwardButton).onPointerClick += HandleForwardButtonClickEvent;
            UGUIEventListener.Get(backwardsButton).onPointerClick += HandleBackwardsButtonClickEvent;
        }

        protected override void OnEnable()
        {
            base.OnEnable();
            // Only the forward button slides in here; the backwards button appears after the first
            // forward step.
            forwardButton.GetComponent<PositionTransition>().TweenIn(-1);
            // OnDisable sets the module back to null, so each enable builds a new module with a
            // single subscription.
            if(gestureModule == null)
            {
                gestureModule = new GestureInputModule();
                gestureModule.OnInputDetected += HandleSwipeDetected;
            }

            
        }

        private void OnDisable()
        {
            backwardsButton.GetComponent<PositionTransition>().TweenOut(-1);
            forwardButton.GetComponent<PositionTransition>().TweenOut(-1);
            if(gestureModule != null)
            {
                gestureModule.OnInputDetected -= HandleSwipeDetected;
                gestureModule.ShutDown();
                gestureModule = null;
            }
        }

        /// <summary>
        /// A right swipe steps backwards and a left swipe steps forwards; any other direction is
        /// ignored.
        /// </summary>
        private void HandleSwipeDetected(InputDirection direction)
        {
            if(direction == InputDirection.Right)
            {
                // The button handlers don't use their GameObject argument, so null is passed.
                HandleBackwardsButtonClickEvent(null);
            }

            else if(direction == InputDirection.Left)
            {
                HandleForwardButtonClickEvent(null);
            }
        }

        public override void Activate(Action onComplete = null)
        {
            AudioManager.Play(enterAudio);
            base.Activate(onComplete);
        }

        private void HandleExitButtonClickEvent(GameObject go)
        {
            // Each step runs in the completion callback of the one before: the shutter covers the
            // screen, "Main" loads, this menu is deactivated while hidden, then the shutter opens
            // and the "HUD" menu is activated.
            ShutterMask.Instance.Show(() =>
            {
                SceneUtility.LoadScene("Main", (sceneName) =>
                {
                    MenuManager.Instance.DeactivateMenuImmediately(this);
                    ShutterMask.Instance.Hide(() =>
                    {
                        MenuManager.Instance.ActivateMenu("HUD");
                    });
                });
            });
        }

        private void HandleBackwardsButtonClickEvent(GameObject go)
        {
            // After a step back a forward step is possible again, so the forward button slides in.
            ShowRoomManager.Instance.FocusNextToyset(false);
            forwardButton.GetComponent<PositionTransition>().TweenIn(-1);
        }

        private void HandleForwardButtonClickEvent(GameObject go)
        {
            ShowRoomManager.Instance.FocusNextToyset(true);
            // After a step forward a backward step is possible again, so the backwards button
            // slides in.
            backwardsButton.GetComponent<PositionTransition>().TweenIn(-1);
        }

        /// <summary>
        /// True means the first toy set is focused and hides the backwards button; false hides the
        /// forward button.
        /// </summary>
        public void FirstOrLastToysetFocused(bool isFirstToyset)
        {
            if (isFirstToyset)
            {
                backwardsButton.GetComponent<PositionTransition>().TweenOut(-1);
            }

            else
            {
                forwardButton.GetComponent<PositionTransition>().TweenOut(-1);
            }
        }
    }
}
