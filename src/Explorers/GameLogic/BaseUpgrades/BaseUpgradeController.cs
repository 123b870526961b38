/*
 * A clickable scene object that starts the base-upgrade minigame, with itself as the target,
 * whenever it is clicked while its start collider is enabled.
 */
namespace Explorers.GameLogic.BaseUpgrades {
    using Explorers.GameLogic.Minigames;
    using Explorers.GameLogic.Minigames.StateMachine;
    using Explorers.Input;

    using UnityEngine;
    using UnityEngine.EventSystems;

    [AddComponentMenu("Explorers/GameLogic/BaseUpgrades/BaseUpgrade Controller")]
    public class BaseUpgradeController : AbstractClickableMonoBehaviour, IMinigameTarget {
        [SerializeField]
        [Header("Start Collider")]
        private BoxCollider collider;

        public MinigameRuntime CurrentMinigameRuntime {
            get; set;
        }

        public override void HandleClickEvent(PointerEventData eventData) {
            // The collider's enabled flag is the switch for clicks. An unassigned collider makes
            // this click handler fail.
            if (this.collider.enabled) {
                MinigameRuntimeManager.StartMinigame(MinigameDatabase.BaseUpgradeMinigame, this);
            }
        }
    }
}
