/*
 * Base upgrade component that plays an optional sound and logs its name when executed. Execute
 * runs on every spawn, including initialization, so the sound plays then as well. Without a sound
 * it does nothing.
 */
using elbeRo.Audio;
using UnityEngine;

namespace Explorers.GameLogic.BaseUpgrades
{
    public class DescriptionComponent : AbstractBaseUpgradeComponent
    {
        [SerializeField]
        [Header("E.g.: character voiceline")]
        private AudioObject sfxOnUpgrade;
        public override void Execute()
        {
            if (sfxOnUpgrade != null) {
                AudioManager.Play(sfxOnUpgrade);
                Debug.Log("Playing sound: " + sfxOnUpgrade.name);
            }
        }
    }
}
