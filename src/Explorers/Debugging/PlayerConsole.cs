/*
 * A debug console tab with a language picker, three buttons that clear stored player prefs, and
 * add/remove buttons for coins, blueprints and glowing fruits. The chosen language is held as an
 * index into Localizer.Languages. It is pushed to Localizer.CurrentLanguage only when the
 * selection grid reports a different index.
 */
namespace Explorers.Debugging {
    using elbeRo.Debugging.Console;
    using elbeRo.Localization;
    using elbeRo.Platform;
    using elbeRo.Extensions;
    using GameLogic.Player;

    using GUILayout = UnityEngine.GUILayout;
    using Color = UnityEngine.Color;

    public sealed class PlayerConsole : AbstractConsole {
        /// <summary>
        /// Starts at 0, so the grid highlights the first entry of Localizer.Languages until the
        /// user picks one, whatever language is actually active.
        /// </summary>
        private int languageIndex;

        public PlayerConsole() {
        }

        public override string Name {
            get { return "Player"; }
        }

        public override void OnGUI() {
            DrawLanguageConsole();
            DrawPlayerPrefsConsole();
        }

        private void DrawLanguageConsole() {
            using (new GUILayout.HorizontalScope()) {
                // Lays the language names out three per row.
                int newLanguageIndex = GUILayout.SelectionGrid(this.languageIndex, Localizer.Languages, 3);

                // Assigning only on change keeps CurrentLanguage from being set again on every GUI
                // pass.
                if (this.languageIndex != newLanguageIndex) {
                    this.languageIndex = newLanguageIndex;
                    Localizer.CurrentLanguage = Localizer.Languages[this.languageIndex];
                }
            }
        }

        private void DrawPlayerPrefsConsole() {

            // The first two buttons both delete only the "PlayerRecord" key. "Delete Player Data"
            // clears every stored pref.
            if (GUILayout.Button("Reset Game")) {
                PlayerPrefsManager.DeleteKey("PlayerRecord");
            }

            if (GUILayout.Button("Delete Local Save Game")) {
                PlayerPrefsManager.DeleteKey("PlayerRecord");
            }

            if (GUILayout.Button("Delete Player Data")) {
                PlayerPrefsManager.DeleteAll();
            }

            // Coins move 100 per click; blueprints and glowing fruits move 1.
            DrawCurrencyGUI(Currency.Coins, 100);
            DrawCurrencyGUI(Currency.BluePrints, 1);
            DrawCurrencyGUI(Currency.GlowingFruits, 1);
        }

        private void DrawCurrencyGUI(Currency currency, int amount) {
            using (new GUILayout.HorizontalScope("box")) {
                // The label is the enum member name passed through CamelCaseToSpaces, so the
                // buttons read "Add <amount> <name>" and "Remove <amount> <name>".
                string currencyName = currency.ToString().CamelCaseToSpaces();

                if (GUILayout.Button("Add " + amount + " " + currencyName)) {
                    LocalPlayer.Instance.AddCredits(currency, amount);
                }

                if (GUILayout.Button("Remove " + amount + " " + currencyName)) {
                    LocalPlayer.Instance.RemoveCredits(currency, amount);
                }
            }
        }

    }
}
