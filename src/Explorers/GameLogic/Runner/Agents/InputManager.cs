/*
 * Gathers input from a gesture module and a keyboard module and turns the detected directions into
 * player actions. Initialize creates both modules and subscribes to them. TickInputModule must run
 * every frame for polled modules such as the keyboard. ShutDown unsubscribes, shuts down and
 * removes them all. Each call to Initialize adds another pair of modules.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Explorers.GameLogic.Runner.Agents
{
    public class InputManager
    {
        List<AbstractInputModule> inputModules = new List<AbstractInputModule>();

        public InputManager()
        {
        }

        public void Initialize()
        {
            inputModules.Add(new GestureInputModule());
            inputModules.Add(new KeyboardInputModule());

            for (int i = 0; i < inputModules.Count; i++)
            {
                inputModules[i].OnInputDetected += HandleInputDetected;
            }
        }

        public void ShutDown()
        {
            for (int i = 0; i < inputModules.Count; i++)
            {
                inputModules[i].OnInputDetected -= HandleInputDetected;
                inputModules[i].ShutDown();
            }

            inputModules.Clear();
        }

        void HandleInputDetected(InputDirection inputDirection)
        {
            // While the runner is paused, input is thrown away, not queued.
            if (RunnerManager.Instance.IsPaused)
            {
                return;
            }

            if (RunnerManager.Instance.PlayerController != null)
            {
                switch (inputDirection)
                {
                    // Up boosts and Down does nothing. Left and Right swap lanes, always with
                    // lockSwap false.
                    case InputDirection.Up:
                        RunnerManager.Instance.PlayerController.Boost();
                        break;
                    case InputDirection.Down:
                        break;
                    case InputDirection.Right:
                    case InputDirection.Left:
                        RunnerManager.Instance.PlayerController.SwapLane(inputDirection, false);
                        break;
                    default:
                        Debug.LogError("No input direction given to input handling");
                        break;
                }
            }
        }

        public void TickInputModule()
        {
            for (int i = 0; i < inputModules.Count; i++)
            {
                // Polling happens here. Gesture events arrive through TouchKit callbacks instead.
                if (inputModules[i] != null)
                {
                    inputModules[i].Tick();
                }
            }
        }
    }
}
