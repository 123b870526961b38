/*
 * Base for quest events that carry the affected quest; the reference is cleared when a pooled
 * event returns.
 */
using elbeRo.EventSystems.Events;

namespace Explorers.GameLogic.Quests.Events {
	public abstract class AbstractQuestEvent : GameEvent {
		protected AbstractQuestEvent() {}

		public QuestController Quest { get; set; }

		public override void OnReturnedToPool() {
			base.OnReturnedToPool();
			
			Quest = null;
		}
	}
}
