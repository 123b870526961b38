/*
 * A debug console tab for quests that works only while a RunnerManager exists and is initialized.
 * It offers a button to start a random quest. It also shows the active quest with a Finish button
 * and a horizontal scroll view of finished quests. Everything is read from
 * RunnerManager.Instance.ScoreModule on each GUI pass. Finishing a quest from here bypasses normal
 * play, succeeding the goal records directly before raising the usual notifications.
 */
namespace Explorers.Debugging {
    using Explorers.GameLogic.Quests;
    using Explorers.GameLogic.Quests.Events;
    using Explorers.GameLogic.Quests.Goals;
    using Explorers.GameLogic.Quests.Records;
    using Explorers.GameLogic.Runner;
    using elbeRo.Debugging.Console;
    using elbeRo.EventSystems;
    using elbeRo.Singleton;

    using Debug = UnityEngine.Debug;
    using GUILayout = UnityEngine.GUILayout;
    using GUI = UnityEngine.GUI;
    using Color = UnityEngine.Color;
    using Vector2 = UnityEngine.Vector2;

    public sealed class QuestConsole : AbstractConsole {
        /// <summary>
        /// Kept between GUI passes so the scroll offset of the finished-quest list is not lost.
        /// </summary>
        private Vector2 questsScrollPosition;

        public QuestConsole() {
        }

        public override string Name {
            get { return "Quests"; }
        }

        public override void OnGUI() {
            // The null check comes first so IsInitialized is never read on a missing manager. The
            // helper methods below read RunnerManager.Instance without checking and depend on this
            // guard.
            if (RunnerManager.Instance != null && RunnerManager.Instance.IsInitialized) {
                if (GUILayout.Button("Start Random Quest")) {
                    RunnerManager.Instance.ScoreModule.StartRandomQuest();
                }

                DrawActiveQuestGUI();
                DrawFinishedQuestsGUI();
            }
        }

        private void DrawActiveQuestGUI() {
            QuestController activeQuest = RunnerManager.Instance.ScoreModule.ActiveQuest;

            // A Unity object test, false for a null or destroyed controller, so no panel is drawn
            // when no quest is active.
            if (activeQuest) {
                using (new GUILayout.VerticalScope(GUI.skin.box)) {
                    GUI.color = Color.white;
                    GUILayout.Label(activeQuest.Record.GetLocalizedDescription());

                    if (GUILayout.Button("Finish")) {
                        FinishQuest(activeQuest);
                    }
                }
            }
        }

        private void DrawFinishedQuestsGUI() {
            using (GUILayout.ScrollViewScope scrollView = new GUILayout.ScrollViewScope(questsScrollPosition)) {
                // The scope's new offset is stored back so scrolling persists into the next pass.
                questsScrollPosition = scrollView.scrollPosition;

                using (new GUILayout.HorizontalScope()) {
                    // Finished quests are drawn by index from 0 to NumFinishedQuests - 1, each in
                    // its own 800-pixel-wide window box.
                    for (int i = 0; i < RunnerManager.Instance.ScoreModule.NumFinishedQuests; i++) {
                        QuestController finishedQuest = RunnerManager.Instance.ScoreModule.GetFinishedQuestAt(i);

                        using (new GUILayout.VerticalScope(GUI.skin.window, GUILayout.Width(800f))) {
                            DrawQuestGUI(finishedQuest.Record);
                        }
                    }
                }
            }
        }

        private void DrawQuestGUI(QuestRecord questRecord) {

            using (new GUILayout.VerticalScope(GUI.skin.box)) {
                GUI.color = Color.white;
                GUILayout.Label(questRecord.GetLocalizedDescription());
            }
        }

        /// <summary>
        /// Succeeds every goal of the quest, then tells its views and the game what a goal
        /// finished in play tells them (see QuestController.ReportProgress): changed, then
        /// succeeded.
        /// </summary>
        private void FinishQuest(QuestController questController) {
            QuestRecord record = questController.Record;
            foreach (AbstractQuestGoal goal in record.Settings.Goals) {
                QuestGoalRecord goalRecord;
                // Goals that have no goal record are skipped rather than created, so only goals
                // the record already tracks get succeeded.
                if (record.TryGetGoalRecord(goal, out goalRecord)) {
                    goalRecord.Succeed();
                }
            }

            // In each phase the views are told before the global event goes out. The changed phase
            // finishes completely before the succeeded phase starts.
            for (int i = 0; i < questController.NumView; i++) {
                questController.GetViewAt(i).OnQuestChanged();
            }
            // The lambda fills the event's Quest with this controller so listeners know which
            // quest changed.
            EventSystem.Instance.SendEvent((QuestChangedEvent @event) => @event.Quest = questController);

            for (int i = 0; i < questController.NumView; i++) {
                questController.GetViewAt(i).OnQuestSucceeded();
            }
            EventSystem.Instance.SendEvent((QuestSucceeded @event) => @event.Quest = questController);
        }
    }
}
