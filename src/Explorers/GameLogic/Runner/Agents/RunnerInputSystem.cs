using UnityEngine;
using UnityEngine.EventSystems;
using elbeRo.General;

namespace Explorers.GameLogic.Runner.Agents
{
    /// <summary>
    /// Ticks the runner's input modules every frame.
    /// </summary>
    [AddComponentMenu("Explorers/Runner Input System")]
    public class RunnerInputSystem : CachedMonoBehaviour
    {
        /// <summary>
        /// Input is polled once per frame, because the keyboard module relies on GetKeyDown.
        /// </summary>
        private void Update()
        {
            RunnerManager.Instance.TickInputModule();
        }
    }
}
