namespace Explorers.GameLogic.Runner {
    using Explorers.GameLogic.Minigames;
    using Explorers.GameLogic.Minigames.StateMachine;
    using Explorers.Input;

    using UnityEngine;
    using UnityEngine.EventSystems;

    /// <summary>
    /// The runner's start object in the base: a tap starts the runner minigame with this object as
    /// its target.
    /// </summary>
    [AddComponentMenu("Explorers/GameLogic/Runner/Runner Controller")]
    public class RunnerController : AbstractClickableMonoBehaviour, IMinigameTarget {
        [SerializeField]
        [Header("Start Collider")]
        private BoxCollider collider;

        public MinigameRuntime CurrentMinigameRuntime {
            get; set;
        }

        /// <summary>
        /// Clicks are ignored while the start collider is disabled.
        /// </summary>
        public override void HandleClickEvent(PointerEventData eventData) {
            if (this.collider.enabled) {
                MinigameRuntimeManager.StartMinigame(MinigameDatabase.RunnerMinigame, this);
            }
        }
    }
}
