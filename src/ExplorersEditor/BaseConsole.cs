/*
 * A debug console tab that appears once the local player is initialized. It has an Upgrade Base
 * button and one row per Currency enum value. Each row shows the player's amount with a button
 * that adds 1000.
 */
namespace ExplorersEditor {
    using Explorers.GameLogic.BaseUpgrades;
    using Explorers.GameLogic.Dinosaurs;
    using Explorers.GameLogic.Player;
    using elbeRo.Debugging.Console;
    using elbeRo.Singleton;
    using System;
    using System.Collections.Generic;

    using Debug = UnityEngine.Debug;
    using GUILayout = UnityEngine.GUILayout;

    public sealed class BaseConsole : AbstractConsole {
        public BaseConsole() {
        }

        public override string Name {
            get { return "Base"; }
        }

        public override void OnGUI() {
            if (LocalPlayer.Instance.IsInitialized) {

                using (new GUILayout.HorizontalScope(GUILayout.Width(200f))) {
                    if (GUILayout.Button("Upgrade Base")) {

                        BaseUpgradeManager.Instance.UpgradeBase();
                    }
                }

                DrawCredits();
            }
        }
    
        private void DrawCredits() {
            // The amount is read before the Add button is handled, so after a click the label
            // shows the new total only on the next GUI pass.
            Dictionary<Currency, int> allCurrencies = LocalPlayer.Instance.Record.Credits;
            // Enum.GetValues returns the members sorted by underlying value, which fixes the row
            // order.
            Array values = Enum.GetValues(typeof(Currency));

            foreach (Currency currency in values) {
                // Currencies absent from the Credits dictionary show as 0, and every enum value
                // gets a row even when the player holds none.
                int amount = allCurrencies.ContainsKey(currency) ? allCurrencies[currency] : 0;

                using (new GUILayout.HorizontalScope()) {
                    using (new GUILayout.HorizontalScope(GUILayout.Width(200f))) {
                        if (GUILayout.Button("Add " + 1000)) {
                            LocalPlayer.Instance.AddCredits(currency, 1000);
                        }
                    }

                    using (new GUILayout.HorizontalScope()) {
                        using (new GUILayout.VerticalScope()) {
                            GUILayout.Label(currency + ": " + amount);
                        }
                    }
                }
            }
        }
    }
}
