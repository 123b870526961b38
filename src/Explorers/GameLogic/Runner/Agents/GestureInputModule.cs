/*
 * Turns TouchKit swipes into InputDirection events. The constructor registers a swipe recognizer
 * built from the two static thresholds. HandleSwipe maps each completed swipe and forwards it
 * through DetectInput, and ShutDown unsubscribes the handler.
 */
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents
{
    public class GestureInputModule : AbstractInputModule
    {
        TKSwipeRecognizer recognizer;

        /// <summary>
        /// Both thresholds are read only when a module is built, so later changes affect only
        /// modules built afterwards.
        /// </summary>
        public static float gestureMinimumDistance = 20;
        public static float gestureAllowedVariance = 100;
        
        public GestureInputModule()
        {
            // A new instance always has a null recognizer, so this block runs on every
            // construction.
            if (recognizer == null)
            {
                recognizer = new TKSwipeRecognizer(gestureMinimumDistance, gestureAllowedVariance);
                recognizer.gestureRecognizedEvent += HandleSwipe;
                TouchKit.addGestureRecognizer(recognizer);
            }
        }

        public override void ShutDown()
        {
            base.ShutDown();

            // Once unsubscribed, swipes no longer reach this module.
            recognizer.gestureRecognizedEvent -= HandleSwipe;
            recognizer = null;
        }

        void HandleSwipe(TKSwipeRecognizer recognizerEvent)
        {
            InputDirection? inputDirection = ConvertTKDirection(recognizerEvent.completedSwipeDirection);

            if (inputDirection != null)
            {
                DetectInput(inputDirection.Value);
            }
        }

        InputDirection? ConvertTKDirection(TKSwipeDirection direction)
        {
            switch (direction)
            {
                case TKSwipeDirection.Up:
                    return InputDirection.Up;
                case TKSwipeDirection.Down:
                    return InputDirection.Down;
                case TKSwipeDirection.Left:
                    return InputDirection.Left;
                case TKSwipeDirection.Right:
                    return InputDirection.Right;
                default:
                    // Any other swipe direction maps to null and is dropped without an event.
                    return null;
            }
        }
    }
}
