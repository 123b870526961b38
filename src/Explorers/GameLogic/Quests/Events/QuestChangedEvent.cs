/*
 * Quest event type for a change, adding nothing beyond the inherited Quest.
 */
namespace Explorers.GameLogic.Quests.Events {
	public sealed class QuestChangedEvent : AbstractQuestEvent {
		public QuestChangedEvent() {}
	}
}
