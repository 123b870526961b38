/*
 * A debug console tab that appears once the local player is initialized. It shows a Spawn button
 * for each dinosaur that DinosaurDatabase.FindAllDinosaurs returns with an always-true filter.
 * Below that, a horizontal scroll view lists the player's current dinosaurs, each with a Kill
 * button. Spawning builds a new DinosaurRecord from the settings and hands it to LocalPlayer.
 * Killing removes the record from the player and destroys its scene controller when one is
 * attached.
 */
namespace Explorers.Debugging {
    using System.Collections.Generic;
    using GameLogic.Dinosaurs;
    using elbeRo.Attributes;
    using elbeRo.Debugging.Console;
    using elbeRo.Pooling;
    using elbeRo.Singleton;
    using GameLogic.Player;

    using Debug = UnityEngine.Debug;
    using GUILayout = UnityEngine.GUILayout;
    using GUI = UnityEngine.GUI;
    using Color = UnityEngine.Color;
    using Vector2 = UnityEngine.Vector2;

    public sealed class DinosaurConsole : AbstractConsole {
        private List<DinosaurSettings> dinosaurSettingsList;
        /// <summary>
        /// Kept between GUI passes so the scroll offset of the owned-dinosaur list survives from
        /// frame to frame.
        /// </summary>
        private Vector2 dinosaursScrollPosition;

        public DinosaurConsole() {
        }

        public override string Name {
            get { return "Dinosaurs"; }
        }

        public override void OnGUI() {
            if (LocalPlayer.Instance.IsInitialized) {
                DrawSpawnDinosaursGUI();

                using (GUILayout.ScrollViewScope scrollView = new GUILayout.ScrollViewScope(this.dinosaursScrollPosition)) {
                    // Writing the scope's position back is what keeps a drag. Without it, the view
                    // would redraw at the old stored offset on every pass.
                    this.dinosaursScrollPosition = scrollView.scrollPosition;

                    using (new GUILayout.HorizontalScope()) {
                        List<DinosaurRecord> dinosaurs = new List<DinosaurRecord>();
                        // The dinosaurs are copied into a fresh list before drawing. Iterating the
                        // copy means a Kill click inside this loop cannot change the sequence
                        // being walked.
                        dinosaurs.AddRange(LocalPlayer.Instance.Record.Dinosaurs);

                        foreach (DinosaurRecord dinosaurRecord in dinosaurs) {
                            using (new GUILayout.VerticalScope(GUI.skin.window, GUILayout.Width(800f))) {
                                DrawDinosaurGUI(dinosaurRecord);
                            }
                        }
                    }
                }
            }
        }

        private void DrawSpawnDinosaursGUI() {
            // The list comes from a pool through Get and is disposed at the end of this using
            // block, so it must not be kept past it.
            using (CachedList<DinosaurSettings> allDinosaurSettings = CachedList<DinosaurSettings>.Get()) {
                // The lambda accepts every entry, so the spawn panel lists every dinosaur the
                // database hands back.
                DinosaurDatabase.FindAllDinosaurs(allDinosaurSettings, d => true);

                for (int i = 0; i < allDinosaurSettings.Count; i++) {
                    DinosaurSettings dinosaurSettings = allDinosaurSettings[i];
                    DrawSpawnDinosaurGUI(dinosaurSettings);
                }
            }
        }

        private void DrawSpawnDinosaurGUI(DinosaurSettings dinosaurSettings) {

            using (new GUILayout.VerticalScope(GUI.skin.box)) {
                GUI.color = Color.white;
                GUILayout.Label(dinosaurSettings.name + " (" + dinosaurSettings.Type + ")");

                if (GUILayout.Button("Spawn")) {
                    // The record is built from the settings alone, with null for the second
                    // argument, and then registered with the local player.
                    DinosaurRecord dinosaurRecord = new DinosaurRecord(dinosaurSettings, null);
                    LocalPlayer.Instance.AddDinosaur(dinosaurRecord);
                }
            }
        }

        private void DrawDinosaurGUI(DinosaurRecord dinosaurRecord) {
            using (new GUILayout.VerticalScope(GUI.skin.box)) {
                GUI.color = Color.white;
                GUILayout.Label(dinosaurRecord.GetLocalizedName() + " (" + dinosaurRecord.Settings.Type + ")");

                using (new GUILayout.HorizontalScope()) {
                    GUILayout.FlexibleSpace();

                    if (GUILayout.Button("Kill")) {
                        RemoveDinosaur(dinosaurRecord);
                    }
                }
            }
        }

        /// <summary>
        /// Removes the record from the player first. It destroys the in-scene dinosaur only when
        /// the record has a Controller, so a record with no scene object is simply dropped.
        /// </summary>
        private void RemoveDinosaur(DinosaurRecord dinosaurRecord) {
            LocalPlayer.Instance.RemoveDinosaur(dinosaurRecord);

            if (dinosaurRecord.Controller != null) {
                DinosaurManager.DestroyDinosaur(dinosaurRecord.Controller);
            }
        }
    }
}
