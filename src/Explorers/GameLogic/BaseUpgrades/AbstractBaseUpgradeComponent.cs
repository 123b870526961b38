/*
 * A base class, stored as a ScriptableObject, for one effect of a base upgrade. Subclasses
 * implement Execute. The serialized fields hold the owning upgrade plus the title key, description
 * key and icon for the entry this component adds to the upgrade dialog. spawnsInUI defaults to
 * true, and the inspector attributes tie the visibility of the title, description and icon fields
 * to it.
 */
namespace Explorers.GameLogic.BaseUpgrades {
    using elbeRo.Attributes;

    using UnityEngine;

    public abstract class AbstractBaseUpgradeComponent : ScriptableObject {
        [SerializeField]
        [HideInInspector]
        private BaseUpgradeSettings baseUpgrade;

        [SerializeField]
        [LocalizedString]
        [HideIf("spawnsInUI", false)]
        private string titleLoca;

        [SerializeField]
        [LocalizedString]
        [HideIf("spawnsInUI", false)]
        private string descriptionLoca;

        [SerializeField]
        [Header("This spawns a UI element in the BaseUpgradeDialog!")]
        private bool spawnsInUI = true;

        [SerializeField]
        [HideIf("spawnsInUI", false)]
        [Space]
        private Sprite icon;

        public BaseUpgradeSettings BaseUpgrade {
            get { return this.baseUpgrade; }
        }

        public string TitleLoca {
            get { return this.titleLoca; }
        }

        public string DescriptionLoca {
            get { return this.descriptionLoca; }
        }

        public Sprite Icon {
            get { return this.icon; }
        }

        public bool SpawnsInUI {
            get { return this.spawnsInUI; }
        }

        protected AbstractBaseUpgradeComponent() {
        }

        public abstract void Execute();

        /// <summary>
        /// Sets HideInHierarchy every time the object is enabled. Subclasses that override OnEnable
        /// must call this base to keep it.
        /// </summary>
        protected virtual void OnEnable() {
            base.hideFlags = HideFlags.HideInHierarchy;
        }
    }
}
