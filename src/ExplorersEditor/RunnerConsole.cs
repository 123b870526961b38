/*
 * A debug console tab for tuning a run once the local player is initialized. It has a snap-back
 * button, buttons to change health by 1, and plus/minus rows for runner speed, lane swap duration,
 * the two gesture thresholds and gravity. DrawIncreaserButton draws each row with the current
 * value in its label and runs the increase or decrease action that OnGUI passes. Step sizes are
 * 0.1 for speed, 0.05 for lane swap, 10 for the gesture values and 0.01 for gravity.
 */
namespace ExplorersEditor {
    using Explorers.GameLogic;
    using Explorers.GameLogic.Runner;
    using Explorers.GameLogic.Runner.Agents;
    using elbeRo.Debugging.Console;
    using elbeRo.Singleton;
    using System;

    using Debug = UnityEngine.Debug;
    using GUILayout = UnityEngine.GUILayout;
    using Mathf = UnityEngine.Mathf;

    public sealed class RunnerConsole : AbstractConsole {
        /// <summary>
        /// Holds the health read at the start of each pass, used only for the two life button
        /// labels.
        /// </summary>
        private int lifes;

        public RunnerConsole() {
        }

        public override string Name {
            get { return "Runner"; }
        }

        public override void OnGUI() {

            if (Explorers.GameLogic.Player.LocalPlayer.Instance.IsInitialized) {
                // Outside a run there is no player controller, and the labels show 0.
                this.lifes = RunnerManager.Instance.PlayerController != null ? RunnerManager.Instance.PlayerController.Health : 0;
                // This BeginVertical is paired by hand with the EndVertical at the end of the
                // block, so nothing between them may return early.
                GUILayout.BeginVertical();

                if (GUILayout.Button("Snapback")) {
                    RunnerManager.Instance.SnapBack();
                }

                using (new GUILayout.HorizontalScope()) {
                    // The label shows the health read before the click, so a change appears on the
                    // next pass.
                    if (GUILayout.Button("-Life " + this.lifes)) {
                        RunnerManager.Instance.PlayerController.ApplyDamage(1);
                    }

                    if (GUILayout.Button("+Life " + this.lifes)) {
                        RunnerManager.Instance.PlayerController.AddHealth(1);
                    }
                }

                // Speed goes through IncreasePlayerSpeed with a signed delta, while the other rows
                // change their values directly; this console applies no limits to any of them.
                DrawIncreaserButton("Speed " + GameSettings.Instance.RunnerSpeed,
                    () => RunnerManager.Instance.IncreasePlayerSpeed(0.1f),
                    () => RunnerManager.Instance.IncreasePlayerSpeed(-0.1f));

                DrawIncreaserButton("LaneSwap duration " + GameSettings.Instance.SwapLaneDuration,
                    () => GameSettings.Instance.SwapLaneDuration += 0.05f,
                    () => GameSettings.Instance.SwapLaneDuration -= 0.05f);

                // The gesture thresholds are static fields on GestureInputModule, so changes apply
                // wherever that module reads them.
                DrawIncreaserButton("Gesture Minimum Distance " + GestureInputModule.gestureMinimumDistance,
                    () => GestureInputModule.gestureMinimumDistance += 10f,
                    () => GestureInputModule.gestureMinimumDistance -= 10f);

                DrawIncreaserButton("Gesture Allowed Variance " + GestureInputModule.gestureAllowedVariance,
                    () => GestureInputModule.gestureAllowedVariance += 10f,
                    () => GestureInputModule.gestureAllowedVariance -= 10f);

                DrawIncreaserButton("Gravity " + GameSettings.Instance.Gravity,
                    () => GameSettings.Instance.Gravity += 0.01f,
                    () => GameSettings.Instance.Gravity -= 0.01f);

                GUILayout.EndVertical();
            }
        }

        private void DrawIncreaserButton(string name, Action onIncrease, Action onDecrease) {
            GUILayout.BeginVertical();
            GUILayout.BeginHorizontal(GUILayout.Width(350f));

            // Each row is 350 pixels wide, with a 25-pixel "+" on the left, the label in the
            // middle and a 25-pixel "-" on the right.
            if (GUILayout.Button("+", GUILayout.Width(25f))) {
                onIncrease();
            }

            GUILayout.Label(name);

            if (GUILayout.Button("-", GUILayout.Width(25f))) {
                onDecrease();
            }

            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
        }
    }
}
