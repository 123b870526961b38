/*
 * Describes one base upgrade step: whether it starts unlocked, its prices in three currencies, the
 * prefab BaseUpgradeManager spawns, and the components whose Execute runs when the step spawns.
 * The lookups mirror Unity's GetComponent family over this component list. All of them read
 * through GetComponents and skip null or destroyed entries via Unity's bool conversion. They match
 * by type assignability, so a query for a base type also returns subclasses. OnEnable makes sure
 * the list exists.
 */
using System;
using System.Collections.Generic;

using elbeRo.AssetVerifier.Attributes;
using Explorers.GameLogic.Player;

using elbeRo.Attributes;
using elbeRo.Database;

using UnityEngine;

namespace Explorers.GameLogic.BaseUpgrades
{
    public class BaseUpgradeSettings : IdAsset
    {
        /// <summary>
        /// Defaults to true. A new BaseUpgradeSettingsRecord copies this into its own Unlocked
        /// flag.
        /// </summary>
        [SerializeField]
        private bool unlocked = true;
        [SerializeField]
        private int coinPrice;
        [SerializeField]
        private int bluePrintPrice;
        [SerializeField]
        private int glowingFruitPrice;
        [SerializeField]
        private GameObject prefab;

        [SerializeField]
        [HideInInspector]
        [VerifyNotNull]
        [VerifyContiguous]
        private List<AbstractBaseUpgradeComponent> components;

        public bool Unlocked {
            get { return unlocked; }
        }

        public int CoinPrice {
            get { return coinPrice; }
        }

        public int BluePrintPrice {
            get { return bluePrintPrice; }
        }

        public int GlowingFruitPrice {
            get { return glowingFruitPrice; }
        }

        public GameObject Prefab {
            get { return prefab; }
        }

        #region MonoBehaviour

        private void OnEnable()
        {
            if (components == null) {
                components = new List<AbstractBaseUpgradeComponent>();
            }
        }
        #endregion

        #region Methods

        #region GetComponent

        /// <summary>
        /// Returns the first match in list order, or null when none matches. For example, querying
        /// typeof(AbstractBaseUpgradeComponent) returns the first live entry.
        /// </summary>
        public AbstractBaseUpgradeComponent GetComponent(Type type)
        {
            List<AbstractBaseUpgradeComponent> components = GetComponents();
            for (int i = 0, count = components.Count; i < count; ++i) {
                AbstractBaseUpgradeComponent current = components[i];
                if (current && type.IsAssignableFrom(current.GetType())) {
                    return current;
                }
            }

            return null;
        }

        public T GetComponent<T>()
            where T : AbstractBaseUpgradeComponent
        {
            List<AbstractBaseUpgradeComponent> components = GetComponents();
            for (int i = 0, count = components.Count; i < count; ++i) {
                AbstractBaseUpgradeComponent current = components[i];
                if (current && typeof(T).IsAssignableFrom(current.GetType())) {
                    // The assignability check above guarantees this cast succeeds.
                    return current as T;
                }
            }

            return default(T);
        }

        #endregion

        #region GetComponents

        /// <summary>
        /// Appends matches to results without clearing it, so entries the caller already had are
        /// kept.
        /// </summary>
        public void GetComponents(IList<AbstractBaseUpgradeComponent> results, Type type)
        {
            List<AbstractBaseUpgradeComponent> components = GetComponents();
            for (int i = 0, count = components.Count; i < count; ++i) {
                AbstractBaseUpgradeComponent current = components[i];
                if (current && type.IsAssignableFrom(current.GetType())) {
                    results.Add(current);
                }
            }
        }

        /// <summary>
        /// Returns the stored list itself, so changes a caller makes to it change this asset's
        /// components.
        /// </summary>
        public List<AbstractBaseUpgradeComponent> GetComponents()
        {
            return components;
        }

        /// <summary>
        /// Same filter as the Type overload, also appending to results without clearing it.
        /// </summary>
        public void GetComponents<T>(IList<T> results)
            where T : AbstractBaseUpgradeComponent
        {
            List<AbstractBaseUpgradeComponent> components = GetComponents();
            for (int i = 0, count = components.Count; i < count; ++i) {
                AbstractBaseUpgradeComponent current = components[i];
                if (current && typeof(T).IsAssignableFrom(current.GetType())) {
                    results.Add(current as T);
                }
            }
        }

        #endregion

        #endregion
    }
}
