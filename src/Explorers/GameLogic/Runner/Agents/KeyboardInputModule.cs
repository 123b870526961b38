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

        /// <summary>
        /// At most one direction is reported per frame; Up takes priority over Right, and Right
        /// over Left. Down has no key mapping.
        /// </summary>
        public override void Tick()
        {
            base.Tick();

            if (Input.GetKeyDown(KeyCode.W) || Input.GetKeyDown(KeyCode.UpArrow))
            {
                DetectInput(InputDirection.Up);

            }
            else if (Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.RightArrow))
            {
                DetectInput(InputDirection.Right);
            }
            else if (Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.LeftArrow))
            {
                DetectInput(InputDirection.Left);
            }
        }
    }
}
