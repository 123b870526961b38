/*
 * Polls the keyboard each tick: W or Up arrow sends Up, D or Right arrow sends Right, and A or
 * Left arrow sends Left. No key sends Down. Because of the else-if chain, at most one direction
 * fires per frame, with Up first, then Right, then Left. GetKeyDown fires only on the frame a key
 * goes down, so holding a key does not repeat.
 */
using UnityEngine;
namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// InputModule for handling keyboard input.
    /// </summary>
    public class KeyboardInputModule : AbstractInputModule
    {
        public KeyboardInputModule()
        {
        }

        public override void Tick()
        {
            base.Tick();

            if (UnityEngine.Input.GetKeyDown(KeyCode.W) || UnityEngine.Input.GetKeyDown(KeyCode.UpArrow))
            {
                DetectInput(InputDirection.Up);

            }
            else if (UnityEngine.Input.GetKeyDown(KeyCode.D) || UnityEngine.Input.GetKeyDown(KeyCode.RightArrow))
            {
                DetectInput(InputDirection.Right);
            }
            else if (UnityEngine.Input.GetKeyDown(KeyCode.A) || UnityEngine.Input.GetKeyDown(KeyCode.LeftArrow))
            {
                DetectInput(InputDirection.Left);
            }
        }
    }
}
