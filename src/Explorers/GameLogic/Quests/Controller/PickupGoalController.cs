/*
 * Pickup-goal controller: after the base goal-type test, it also requires the event's currencyType
 * entry to equal the goal's currency.
 */
using Explorers.GameLogic.Quests.Goals;
using Explorers.GameLogic.Quests.Records;

namespace Explorers.GameLogic.Quests.Controller {
	public sealed class PickupGoalController : AbstractQuestGoalController<QuestGoalRecord, PickupGoal> {
		public PickupGoalController(QuestRecord questRecord, PickupGoal questGoal, IQuestGoalRecord questGoalRecord) : base(questRecord, questGoal, questGoalRecord as QuestGoalRecord) {}

		public override bool CheckProgressEvent(QuestProgress progress) {
			bool matches = base.CheckProgressEvent(progress);
			if (matches) {
				progress.TryGetValue("currencyType", out Player.Currency currencyType);
				// Exact equality, unlike the bit-overlap test that catch goals use.
				matches &= questGoal.Currency == currencyType;
			}
			return matches;
		}
	}
}
