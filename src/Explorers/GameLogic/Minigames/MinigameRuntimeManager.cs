using UnityEngine;

using elbeRo.StateMachine;

using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Minigames.StateMachine;

namespace Explorers.GameLogic.Minigames
{
    /// <summary>
    /// Starts minigames, one at a time, and knows the one that runs.
    /// </summary>
    public static class MinigameRuntimeManager
    {
        /// <summary>
        /// The running minigame, or null.
        /// </summary>
        public static MinigameRuntime Current { get; private set; }

        /// <summary>
        /// Runs a copy of the minigame on the target's GameObject. Returns null, starting nothing,
        /// while another minigame runs.
        /// </summary>
        public static MinigameRuntime StartMinigame(StateMachineController minigame, IMinigameTarget target)
        {
            if (Current)
            {
                return null;
            }

            MinigameRuntime runtime = GetGameObject(target).AddComponent<MinigameRuntime>();
            Current = runtime;
            runtime.Run(minigame, target);
            return runtime;
        }

        /// <summary>
        /// Called by a runtime when its minigame is over.
        /// </summary>
        internal static void Release(MinigameRuntime runtime)
        {
            if (Current == runtime)
            {
                Current = null;
            }
        }

        /// <summary>
        /// Targets are components (BaseUpgradeController) or dinosaurs, whose agent is the
        /// component.
        /// </summary>
        private static GameObject GetGameObject(IMinigameTarget target)
        {
            Component component = target as Component ?? (target as DinosaurController).Agent;
            return component.gameObject;
        }
    }
}
