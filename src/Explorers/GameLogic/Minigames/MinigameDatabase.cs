/*
 * Each property calls Resources.Load on every read and returns the asset at that path, or null
 * when there is none.
 */
using UnityEngine;

using elbeRo.StateMachine;

namespace Explorers.GameLogic.Minigames
{
    /// <summary>
    /// The minigame state machines, loaded from Resources/Minigames.
    /// </summary>
    public static class MinigameDatabase
    {
        /// <summary>
        /// MinigameRuntime runs an instantiated copy, so the loaded asset is not changed.
        /// </summary>
        public static StateMachineController BaseUpgradeMinigame
        {
            get { return Resources.Load<StateMachineController>("Minigames/BaseUpgrade"); }
        }

        public static StateMachineController DinoFeedMinigame
        {
            get { return Resources.Load<StateMachineController>("Minigames/DinoFeed"); }
        }

        public static StateMachineController RunnerMinigame
        {
            get { return Resources.Load<StateMachineController>("Minigames/Runner"); }
        }
    }
}
