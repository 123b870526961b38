/*
 * Catch-goal controller: progress counts when the goal type matches and the event's dinosaur type
 * shares a flag with the goal's.
 */
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Controller {
	public sealed class CatchGoalController : AbstractQuestGoalController<QuestGoalRecord, CatchGoal> {
		public CatchGoalController(QuestRecord questRecord, CatchGoal questGoal, IQuestGoalRecord questGoalRecord) : base(questRecord, questGoal, questGoalRecord as QuestGoalRecord) {}

		public override bool CheckProgressEvent(QuestProgress progress) {
			bool matches = base.CheckProgressEvent(progress);
			if (matches) {
				progress.TryGetValue("dinosaurSettings", out Dinosaurs.DinosaurSettings settings);
				// Any shared bit is enough, so a goal with several type bits set accepts a
				// dinosaur carrying any one of them.
				matches &= (questGoal.DinosaurType & settings.Type) != 0;
			}
			return matches;
		}
	}
}
