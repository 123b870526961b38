/*
 * Base upgrade component that unlocks one configured dinosaur for the local player when executed.
 */
using UnityEngine;

using Explorers.GameLogic.Dinosaurs;
using Explorers.GameLogic.Player;

namespace Explorers.GameLogic.BaseUpgrades
{
    public class UnlockDinosaurComponent : AbstractBaseUpgradeComponent
    {
        [SerializeField]
        private DinosaurSettings dinosaur;

        public override void Execute()
        {
            // The unlocked types are combined as bit flags. A zero AND with this dinosaur's Type
            // means it isn't unlocked yet, so repeated executions don't unlock it again.
            if (dinosaur != null && (LocalPlayer.Instance.Record.GetUnlockedDinosaurTypes() & dinosaur.Type) == 0) {
                LocalPlayer.Instance.UnlockDinosaurs(new DinosaurSettings[] { dinosaur });
            }
        }
    }
}
