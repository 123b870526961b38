/*
 * Spawns the player's unlocked base upgrade steps under one shared container and runs each step's
 * components, which feed score modifiers back into this manager. Initialize goes through
 * SpawnBase, which resets the per-type modifiers, the runner score and the total modifier, then
 * spawns every unlocked step in unlock order. UpgradeBase unlocks and spawns one more step. The
 * spawned list keeps spawn order, so its last entry is the current base, and the camera point is
 * looked up there. SpawnBase appends without emptying that list, so old objects stay in place
 * until Clear returns them to the pool.
 */
using System.Collections.Generic;

using elbeRo.Pooling;
using elbeRo.Singleton;

using UnityEngine;

using Explorers.GameLogic.Player;
using Explorers.GameLogic.Runner;
using Explorers.GameLogic.Dinosaurs;

namespace Explorers.GameLogic.BaseUpgrades
{
    public sealed class BaseUpgradeManager : AbstractSingleton<BaseUpgradeManager>
    {
        #region fields
        /// <summary>
        /// Pooled instances in spawn order. The last entry is the current base, which
        /// GetCurrentCameraPoint relies on.
        /// </summary>
        private List<GameObject> spawnedBaseUpgrades = new List<GameObject>();
        private List<BaseUpgradeSettingsRecord> unlockedBaseUpgrades = new List<BaseUpgradeSettingsRecord>();

        /// <summary>
        /// Summed extra fraction per score event type. For example, two steps adding 0.1 and 0.15
        /// to the same type give 0.25.
        /// </summary>
        private Dictionary<ScoreEventType, float> globalModifier = new Dictionary<ScoreEventType, float>();
        /// <summary>
        /// Fraction added on top of the total score. It is reset to 0 in SpawnBase and raised by
        /// components as they execute.
        /// </summary>
        private float totalScoreModifier;
        #endregion

        #region  properties
        public List<BaseUpgradeSettingsRecord> UnlockedBaseUpgrades {
            // Asks LocalPlayer on every access, so each read reflects the latest unlock.
            get { return LocalPlayer.Instance.GetAllUnlockedBaseUpgrades(); }
        }

        public BaseUpgradeSettingsRecord CurrentBaseUpgrade {
            // The most recently unlocked record is the current one. An empty list gives index -1,
            // which makes the List indexer throw ArgumentOutOfRangeException.
            get { return UnlockedBaseUpgrades[UnlockedBaseUpgrades.Count - 1]; }
        }

        public BaseUpgradeSettingsRecord NextBaseUpgrade {
            get { return LocalPlayer.Instance.GetNextBaseUpgrade(); }
        }

        public float TotalScoreModifier {
            get { return totalScoreModifier; }
            set { totalScoreModifier = value; }
        }

        public string TotalScoreModifierText {
            // Truncates toward zero. For example, 0.25 gives "+25%" and 0.129 gives 12.9, which
            // becomes "+12%".
            get { return "+" + (int)(100 * totalScoreModifier) + "%"; }
        }
        #endregion

        #region methods
        #region public
        public static void Initialize(LocalPlayer localPlayer)
        {
            AbstractSingleton<BaseUpgradeManager>.Instance.SpawnBase();
        }

        public static void Clear()
        {
            // Every instance goes back to the pool before the list is emptied, so
            // GetCurrentCameraPoint returns null until the next spawn.
            for (int i = 0; i < AbstractSingleton<BaseUpgradeManager>.Instance.spawnedBaseUpgrades.Count; i++) {
                GameObjectPool.ReturnToPool(AbstractSingleton<BaseUpgradeManager>.Instance.spawnedBaseUpgrades[i]);
            }
            AbstractSingleton<BaseUpgradeManager>.Instance.spawnedBaseUpgrades.Clear();
        }

        public CameraPoint GetCurrentCameraPoint()
        {
            // Returns null when nothing has been spawned or the newest object has been destroyed.
            // Otherwise it returns the first CameraPoint found among that object's children.
            if (spawnedBaseUpgrades.Count > 0) {
                GameObject currentBaseUpgradeObject = spawnedBaseUpgrades[spawnedBaseUpgrades.Count - 1];
                if (currentBaseUpgradeObject != null) {
                    return currentBaseUpgradeObject.GetComponentInChildren<CameraPoint>();
                }
            }
            return null;
        }
        #endregion
        #region private
        private void SpawnBase()
        {
            // Components add to these values again when they execute on spawn. Without this reset,
            // a second initialization would double every modifier.
            globalModifier.Clear();
            if (RunnerManager.Instance.ScoreModule != null) {
                RunnerManager.Instance.ScoreModule.ClearScore();
            }
            TotalScoreModifier = 0;

            // Spawning in unlock order makes the last spawned object match CurrentBaseUpgrade.
            for (int i = 0; i < UnlockedBaseUpgrades.Count; i++) {
                SpawnBaseUpgrade(UnlockedBaseUpgrades[i]);
            }
        }

        private void SpawnBaseUpgrade(BaseUpgradeSettingsRecord record)
        {
            // Every step is placed at the container's position and rotation and parented to it, so
            // all steps share one spot.
            spawnedBaseUpgrades.Add(
                GameObjectPool.Instantiate(
                    record.Settings.Prefab,
                    MonoBehaviourSingleton<BaseUpgradeLevelContainer>.Instance.cachedTransform,
                    MonoBehaviourSingleton<BaseUpgradeLevelContainer>.Instance.cachedTransform.position,
                    MonoBehaviourSingleton<BaseUpgradeLevelContainer>.Instance.cachedTransform.rotation
                ));

            // Components run on each spawn, so their effects apply both at initialization and on
            // upgrade.
            List<AbstractBaseUpgradeComponent> components = record.Settings.GetComponents();
            for (int i = 0; i < components.Count; i++) {
                components[i].Execute();
            }
        }

        public bool UpgradeBase()
        {
            // Captured before the unlock so the log can show the old and new steps.
            BaseUpgradeSettingsRecord previous = CurrentBaseUpgrade;
            bool unlockNextBaseSucceed = LocalPlayer.Instance.UnlockNextBaseUpgrade();
            if (unlockNextBaseSucceed) {
                // CurrentBaseUpgrade now resolves to the newly unlocked last record.
                SpawnBaseUpgrade(CurrentBaseUpgrade);
                unlockedBaseUpgrades = LocalPlayer.Instance.GetAllUnlockedBaseUpgrades();
            }
            Debug.Log("Upgrade Base from: " + previous + " to " + CurrentBaseUpgrade);
            // Returns whether the unlock itself succeeded; only then was the new step spawned above.
            return unlockNextBaseSucceed;
        }

        public int GetBaseLevel()
        {
            // The level equals the number of unlocked steps. For example, 3 unlocked gives level
            // 3.
            return UnlockedBaseUpgrades.Count;
        }
        #endregion
        #endregion
        #region scoremodifier
        /// <summary>
        /// Sets a modifier for score events. Adds the modifier to existing modifiers of that type.
        /// </summary>
        /// <param name="type">the score event type for like taps, time around dino, etc.</param>
        /// <param name="additionalPercentage">additional percentage to apply to final score</param>
        public void SetGlobalModifier(ScoreEventType type, float additionalPercentage)
        {

            if (globalModifier.ContainsKey(type)) {
                // Additive: an existing 0.1 plus 0.05 gives 0.15.
                globalModifier[type] += additionalPercentage;
            } else {
                globalModifier.Add(type, additionalPercentage);
            }
        }
        /// <summary>
        /// Applies the modifier to the given amount.
        /// </summary>
        /// <param name="amount">some integer amount.</param>
        /// <param name="type">a ScoreEventType.</param>
        public int ApplyGlobalModifier(int amount, ScoreEventType type)
        {
            if (globalModifier.ContainsKey(type)) {
                // Multiplies and truncates toward zero. For example, an amount of 10 with a
                // modifier of 0.25 gives 12.5, which becomes 12. Types without an entry return the
                // amount unchanged.
                return (int)(amount * (1 + globalModifier[type]));
            }
            return (amount);
        }

        /// <summary>
        /// returns the text of the percentage of the modifier if it is above the threshold of 1% i.e. 101%, else it returns empty.
        /// </summary>
        /// <param name="type">the score event type</param>
        public string GetGlobalModifierText(ScoreEventType type)
        {
            if (globalModifier.ContainsKey(type)) {
                float value = globalModifier[type];
                // A value of exactly 0.01 still returns empty. Unlike TotalScoreModifierText, this
                // isn't cast to int, so fractional percentages keep their decimals.
                if (value > 0.01) {
                    return "+" + value * 100 + "%";
                }
            }
            return string.Empty;
        }
        #endregion
    }
}
