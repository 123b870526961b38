/*
 * Base upgrade component that adds its fraction to the manager's TotalScoreModifier when executed.
 * For example, 0.1 and 0.15 from two steps display as "+25%".
 */
using elbeRo.Singleton;
using UnityEngine;

namespace Explorers.GameLogic.BaseUpgrades
{
    public class IncreaseTotalScoreModifierComponent : AbstractBaseUpgradeComponent
    {
        [SerializeField]
        private float additionalPercentage;
        public override void Execute()
        {
            AbstractSingleton<BaseUpgradeManager>.Instance.TotalScoreModifier += additionalPercentage;
        }
    }
}
