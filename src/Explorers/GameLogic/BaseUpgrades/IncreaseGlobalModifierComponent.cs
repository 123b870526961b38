/*
 * Base upgrade component that adds its percentage to the manager's modifier for one ScoreEventType
 * when executed. Because SpawnBase resets the modifiers first, each spawned step adds its
 * percentage once.
 */
using elbeRo.Singleton;
using Explorers.GameLogic.Runner;
using UnityEngine;

namespace Explorers.GameLogic.BaseUpgrades
{
    public class IncreaseGlobalModifierComponent : AbstractBaseUpgradeComponent
    {
        [SerializeField]
        private ScoreEventType type;
        [SerializeField]
        private float additionalPercentage;

        public override void Execute()
        {
            AbstractSingleton<BaseUpgradeManager>.Instance.SetGlobalModifier(type, additionalPercentage);
        }
    }
}
