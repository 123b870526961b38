/*
 * Pickup goal tied to one currency. Its controller receives the goal itself, and progress is kept
 * in a plain QuestGoalRecord capped at the shared target value.
 */
using Explorers.GameLogic.Player;
using Explorers.GameLogic.Quests.Controller;
using Explorers.GameLogic.Quests.Records;
using elbeRo.Attributes;
using UnityEngine;

namespace Explorers.GameLogic.Quests.Goals
{
	[AddComponentMenu("Pickup Goal")]
	[DisallowMultipleComponent(typeof(AbstractQuestGoal))]
	public sealed class PickupGoal : AbstractQuestGoal
	{
		/// <summary>
		/// Currency this goal counts, exposed read-only so the controller can check it.
		/// </summary>
		[SerializeField] private Currency currency;

		public Currency Currency
		{
			get { return currency; }
		}

		public override IQuestGoalController CreateController(QuestRecord questRecord, IQuestGoalRecord record)
		{
			return new PickupGoalController(questRecord, this, record);
		}

		public override IQuestGoalRecord CreateRecord(QuestRecord questRecord)
		{
			return new QuestGoalRecord(questRecord, this);
		}
	}
}
